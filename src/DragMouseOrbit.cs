using UnityEngine;
using UnityEngine.EventSystems;
 
/// <summary>
/// Orbits the camera around target while the left mouse button is dragged, with inertia after
/// release, scroll-wheel zoom and pull-in when a Layermask hit lies between target and camera.
/// </summary>
[AddComponentMenu("Camera-Control/Mouse drag Orbit with zoom")]
public class DragMouseOrbit : MonoBehaviour {
 
	public Transform target;
	public float distance = 5.0f;
 
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
 
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
 
 
    public float xMinLimit = -20f;
  
    public float xMaxLimit = 80f;
 
	public float distanceMin = 0.5f;
	public float distanceMax = 15f;
 
	private float rotationYAxis = 0.0f;
	private float rotationXAxis = 0.0f;
 
	private float velocityX = 0.0f;
	private float velocityY = 0.0f;
    public LayerMask Layermask;
 
    private bool dragging;

	public float smoothTime = 2f;
 
	void Start () {
		Vector3 angles = transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
 
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}	
	}
 
	void LateUpdate () {
		if (target)
		{
            // Check Mouse Input at first!
            if (Input.GetMouseButtonDown(0))
            {
                dragging = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                dragging = false;
            }
            // Don't rotate if user is touching the UI
            else if (Input.GetMouseButton(0) && dragging && EventSystem.current.currentSelectedGameObject == null)
            {
                // Horizontal drag is scaled by distance, so the same mouse movement builds more
                // yaw speed the farther out the camera sits.
                velocityX += xSpeed * Input.GetAxis("Mouse X") * distance * 0.02f;
                velocityY += ySpeed * Input.GetAxis("Mouse Y") * 0.02f;
                
            }

			// Camera Rotation
			rotationYAxis += velocityX;
			rotationXAxis -= velocityY;

			// Pitch (rotation about X) is bounded by the y limits; yaw below uses the x limits,
			// offset by the target's heading.
			rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

			// Add Target's Rotation to Camera
			rotationYAxis = ClampAngle(rotationYAxis, xMinLimit + target.eulerAngles.y, xMaxLimit + target.eulerAngles.y);
			
			Quaternion fromRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
			Quaternion toRotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
			Quaternion rotation = toRotation;
			// Mouse Scroll
			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

		    // Check Camera Layermask and adjust Zoom
            RaycastHit hit;
		    // A hit between the target and the camera's place at distance pulls the camera in to the
		    // hit, in front of the obstacle; the zoom distance itself is kept.
		    float viewDistance = distance;
		    if (Physics.Linecast(target.position, rotation * new Vector3(0.0f, 0.0f, -distance) + target.position, out hit, Layermask.value)) {
		        viewDistance = hit.distance;
    	    } 
		    
			// Camera Position
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -viewDistance);
			Vector3 position = rotation * negDistance + target.position;

			transform.rotation = rotation;
			transform.position = position;

			// Damping
			velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            // Velocities decay toward zero, so the orbit keeps drifting after release; with
            // smoothTime 2 at 60 fps about 3% is removed per frame.
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
		}
	}
 
	/// <summary>
	/// Wraps by one turn toward the middle of the window before clamping, so 20 in a window of 310
	/// to 410 becomes 380, and -370 in -90 to 90 becomes -10, while -800 becomes -440 and is then
	/// clamped to min.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < (min + max) / 2 - 180) {
			angle += 360;
		}
		if (angle > (min + max) / 2 + 180) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}
 
}
