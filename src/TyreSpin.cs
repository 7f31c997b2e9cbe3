/*
 * After each update, spins this object about (x, y, z) at three times the train's speed; a speed
 * of 10 with x = 1 gives 30 degrees per second.
 */
using UnityEngine;

public class TyreSpin : MonoBehaviour {

	public Rigidbody Train;
	public float x = 0f;
	public float y = 0f;
	public float z = 0f;
	public float speed = 50f;
	[HideInInspector]public float angle = 90f;

	// Use this for initialization
	void Start () {
		transform.Rotate(Vector3.zero);
	
	}

	void LateUpdate()
	{
		speed = Train.velocity.magnitude * 3;
		Vector3 vec = new Vector3(x,y,z);
		transform.Rotate(vec * speed * Time.deltaTime);
	}
}
