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
            Vector3 val = new Vector3(Target.transform.position.x, Target.transform.position.y, Target.transform.position.z);
            float x_rotate = Input.GetAxis("Mouse X") * RotateAmount;
            // Horizontal drag is clamped to ±0.1 degrees per frame with the defaults; vertical
            // drag is not clamped.
            x_rotate = Mathf.Clamp(x_rotate, yminLimit, ymaxLimit);
            float y_rotate = Input.GetAxis("Mouse Y") * RotateAmount;

            // The horizontal mouse value lands in the y_rotate parameter (yaw about world up), the
            // vertical value in x_rotate (about world left).
            OrbitCamera(val, x_rotate, y_rotate);
        }
    }
    
    public void OrbitCamera(Vector3 target, float y_rotate, float x_rotate)
    {
        Vector3 rot = transform.eulerAngles;
        // Roll is zeroed first so the camera stays upright; LookAt then re-aims at the target.
        rot.z = 0.0f;
        transform.eulerAngles = rot;
        transform.RotateAround(target, Vector3.up, y_rotate);
        transform.RotateAround(target, Vector3.left, x_rotate);
        transform.LookAt(target);
    }
}
