/*
 * Groups scene references and a passenger count for one level; being serializable lets it be
 * edited inline in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public GameObject playerStartPos;
    public GameObject destinationPoint;
    public GameObject PickPoint;
    public GameObject LevelObject;
    public int noOfPassengers;
}
