using UnityEngine;

/// <summary>
/// Logs each lifecycle call. Update logs on every frame.
/// </summary>
public class Testing : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		Debug.Log ("Inside awake................");
	}
	void Start () {
	
		Debug.Log ("Inside start................");
	}
	
	// Update is called once per frame
	void Update () {
	
		Debug.Log ("Inside update................");
	}
}
