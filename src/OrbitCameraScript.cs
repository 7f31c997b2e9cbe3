/*
 * Orbits this object around Target each LateUpdate while the left mouse button is held, with mouse
 * motion scaled by RotateAmount; roll is zeroed first and LookAt re-aims at the target after both
 * turns.
 */
using UnityEngine;

public class OrbitCameraScript : MonoBehaviour {

    public GameObject Target;
    public float yminLimit = -0.1f;
    public float ymaxLimit = 0.1f;
    public float RotateAmount = 15f;
	
	void LateUpdate ()
    {
        OrbitCamera();
	}

    public void OrbitCamera()
    {
        if (Input.GetMouseButton(0))
        {
            // Horizontal drag turns about world up and vertical drag about world left.
            float y_rotate = Input.GetAxis("Mouse X") * RotateAmount;
            // With the defaults a frame turns at most 0.1 degrees: axis 0.5 times 15 is 7.5,
            // clamped to 0.1.
            y_rotate = Mathf.Clamp(y_rotate, yminLimit, ymaxLimit);
            float x_rotate = Input.GetAxis("Mouse Y") * RotateAmount;

            OrbitCamera(Target.transform.position, y_rotate, x_rotate);
        }
    }
    
    public void OrbitCamera(Vector3 target, float y_rotate, float x_rotate)
    {
        Vector3 rot = transform.eulerAngles;
        rot.z = 0.0f;
        transform.eulerAngles = rot;
        transform.RotateAround(target, Vector3.up, y_rotate);
        transform.RotateAround(target, Vector3.left, x_rotate);
        transform.LookAt(target);
    }
}
