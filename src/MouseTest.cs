/*
 * Switches the camera rig between DragMouseOrbit and AutoCam each frame: holding the left button
 * inside a screen margin enables orbit, anything else restores follow. The margins are authored
 * for 960 by 640 and scaled per axis in Start.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class MouseTest : MonoBehaviour {
    public float xMargin = 100f;
    public float yMargin = 80f;
	// Use this for initialization
	void Start () {
        // On a 1920 by 1080 screen, xMargin 100 becomes 200 and yMargin 80 becomes 135.
        float aspectW = 960f;
        float aspectH = 640f;

        float xRatio = Screen.width / aspectW;
        xMargin *= xRatio;

        float yRatio = Screen.height / aspectH;
        yMargin *= yRatio;

        Debug.Log("X Margin " + xMargin + " Y Margin " + yMargin);
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool mouseUp = false;
        if (Input.GetMouseButton(0))
        {
            // LeftClick - start to calculate credible input

            // Start with X Position
            bool isValid = true;
            // The press counts only strictly inside the margins: with xMargin 200 on a 1920 wide
            // screen, x must lie between 200 and 1720.
            if (Input.mousePosition.x > xMargin && Input.mousePosition.x < Screen.width - xMargin)
            {

            }
            else
            {
                isValid = false;
            }

            // Now y Position
            if (Input.mousePosition.y > yMargin && Input.mousePosition.y < Screen.height - yMargin) 
            {
                Debug.Log("Y Input is Valid");
            }
            else
            {
                Debug.Log("Y Input is InValid");
                isValid = false;
            }

            if (isValid)
            {
                mouseUp = true;
            }
        }


        // Runs every frame, so both components are set again even when the mode has not changed.
        if ( mouseUp )
        {
            Debug.Log("Enable Orbit Script. Disable Follow Script");
            GameObject.Find("MultipurposeCameraRig").GetComponent<DragMouseOrbit>().enabled = true;
            GameObject.Find("MultipurposeCameraRig").GetComponent<AutoCam>().enabled = false;
        }
        else
        {
            Debug.Log("Disable Orbit Script. Enable Follow Script");
            GameObject.Find("MultipurposeCameraRig").GetComponent<DragMouseOrbit>().enabled = false;
            GameObject.Find("MultipurposeCameraRig").GetComponent<AutoCam>().enabled = true;
        }
	}
}
