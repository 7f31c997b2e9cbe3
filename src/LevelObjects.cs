/*
 * Holds four groups of scene objects to switch on or off; PlayerPositionManager toggles
 * activeObjects and inactiveObjects per level index.
 */
using UnityEngine;

[System.Serializable]
public class LevelObjects
{
    public GameObject[] activeObjects;
    public GameObject[] inactiveObjects;
    public GameObject[] activeObjects_beforeGamePlay;
    public GameObject[] inactiveObjects_beforeGameplay;
}
