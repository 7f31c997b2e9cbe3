/*
 * When a collider tagged "train" enters this trigger, shows the warning object with textToShow
 * and, if runTraffic is set, starts the traffic car; DisableWarning hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarlyIndicator : MonoBehaviour {

    public GameObject warning;
    public static EarlyIndicator Instance { get; set; }
    public bool runTraffic;
    public TrafficCar trafficCar;
    public string textToShow = "Slow Down!";
    private void Awake()
    {
        Instance = this;
    }

    void OnTriggerEnter (Collider other) {

        if (other.CompareTag("train"))
        {
            // The true argument finds the Text even while warning is inactive.
            warning.GetComponentInChildren<Text>(true).text = textToShow;
            warning.SetActive(true);
            if (runTraffic)
            {
                trafficCar.run = true;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
    }
    public void DisableWarning()
    {
        warning.SetActive(false);
    }
}
