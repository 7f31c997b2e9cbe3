using UnityEngine;

/// <summary>
/// Start and Update are empty. hitPoints starts at 100.
/// </summary>
public class Check : MonoBehaviour {

	private float hitPoints = 100f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
