/*
 * Drives a train from a UI slider: Update turns the slider value into a force, releases every
 * engine and cart rigidbody from kinematic once it reaches 5, and shows speed and distance to the
 * static destination, while FixedUpdate pushes forward with that force. ApplyBracks and
 * dontApplyBracks toggle a brake force against the motion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class Movement : MonoBehaviour
{

    public WheelCollider[] wheels;
    public Text speedText;
    public Text DistanceText;
    public static bool isMoving = false;
    public static Vector3 destination;
    public Rigidbody[] engineNcarts;
    public Slider speedSlider;
    float force;
    public float brackForce;
    Rigidbody rb;
    bool isBraking;
    void Awake()
    {
        rb = transform.GetComponent<Rigidbody>();
        isMoving = false;
    }
    
    void Start()
    {
    }

    public void startMovingTrain()
    {
        for (int i = 0; i < engineNcarts.Length; i++)
        {
            engineNcarts[i].isKinematic = false;
        }
    }

    public void stopMovingTrain()
    {
        for (int i = 0; i < engineNcarts.Length; i++)
        {
            engineNcarts[i].isKinematic = true;

        }
    }

    void Update()
    {
        force = 10f * speedSlider.value;

        // A slider value of 0.5 gives force 5 and starts the train; lowering the slider afterwards
        // does not make the carts kinematic again.
        if(force >=5f)
        {
            startMovingTrain();
        }

        Debug.Log("current slicder valuse is : " + speedSlider.value);
        Debug.Log("total force is : " + force);
        if (isBraking)
        {
            applyBrakes();
            
            // The brake pushes against the train's motion, whichever way it moves.
            rb.AddForce(rb.velocity.normalized * -200f);
        }
        else
        {
            removeBrakes();
        }

        // Shows speed times 3, floored, so 4.9 units per second reads 14.
        speedText.text = string.Empty + Mathf.FloorToInt(rb.velocity.magnitude*3) + " km";
        DistanceText.text = string.Empty + Mathf.FloorToInt(Vector3.Distance(transform.position, destination));


    }

    void applyBrakes()
    {
        
        
    }

    void removeBrakes()
    {

    }

    void FixedUpdate()
    {
        // Force 5 pushes with 5000 along local forward each physics step.
        rb.AddForce(transform.forward * 1000f * force);
    }
    public void ApplyBracks()
    {

        isBraking = true;
    }

    public void dontApplyBracks()
    {

        isBraking = false;
    }
}
