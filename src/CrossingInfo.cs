using UnityEngine;

/// <summary>
/// Per-crossing data on a route: which green signal is lit, where the train starts, the objects
/// turned on for the crossing and the track it is set to.
/// </summary>
[System.Serializable]
public class CrossingInfo
{
    public bool isSignalLeft;
    public GameObject LeftGreenSignal;
    public GameObject RightGreenSignal;
    public Transform StartPosition;
    public GameObject EndObject;
    public GameObject CrossingObject;
    public bool LeftTrack;
    public bool CenterTrack;
    public bool RightTrack;
}
