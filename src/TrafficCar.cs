using UnityEngine;

/// <summary>
/// A road car that stands still until an EarlyIndicator sets run, then drives forward at speed.
/// </summary>
public class TrafficCar : MonoBehaviour
{
    public bool run;
    public float speed = 10f;

    void Update()
    {
        if (run)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }
}
