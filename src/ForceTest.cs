using UnityEngine;

public class ForceTest : MonoBehaviour {

    private Rigidbody rb;

    public float RotateValue;
    

	// Use this for initialization
	void Start () {
        rb = transform.GetComponent<Rigidbody>();
        // First runs after 5 s, then every 5 s.
        InvokeRepeating("ChangeRotation", 5f, 5f);
    }
	
    private void ChangeRotation()
    {
        
    }

	// Update is called once per frame
	void Update ()
    {
        // Pushes along local right every frame and yaws RotateValue degrees per second.
        rb.AddForce(transform.right * 100);
        transform.Rotate(new Vector3(0, RotateValue * Time.deltaTime,0));
	}
}
