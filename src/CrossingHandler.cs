using UnityEngine;

/// <summary>
/// Sets a crossing to one of its three tracks: that track's object on, the other two off.
/// </summary>
public class CrossingHandler : MonoBehaviour
{
    public GameObject LeftTrack, CenterTrack, RightTrack;

    public void MoveLeftTrack()
    {
        SetTrack(true, false, false);
    }

    public void MoveCenterTrack()
    {
        SetTrack(false, true, false);
    }

    public void MoveRightTrack()
    {
        SetTrack(false, false, true);
    }

    void SetTrack(bool left, bool center, bool right)
    {
        LeftTrack.SetActive(left);
        CenterTrack.SetActive(center);
        RightTrack.SetActive(right);
    }
}
