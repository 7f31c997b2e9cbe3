using UnityEngine;

public class MoveForward : MonoBehaviour {
   

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Moves 1 unit per second along local forward, independent of frame rate.
        transform.Translate(Vector3.forward * Time.deltaTime);	
	}
}
