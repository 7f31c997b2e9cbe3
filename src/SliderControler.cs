/*
 * Turns a slider into a three-way switch. Each frame it snaps the value to -1, 0 or 1, lights the
 * matching indicator green with the others red, and sets one move flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderControler : MonoBehaviour {
	public Slider slider;
	public GameObject  LeftLight;
	public GameObject CenterLight;
	public GameObject RightLight;
	public bool moveLeft;
	public bool moveCenter;
	public bool moveRight;
	public bool isCrossingSliderActive;

	// Use this for initialization
	void Start ()
	{
		slider.value = 0;
		LeftLight.GetComponent<Image>().color = Color.red;
		CenterLight.GetComponent<Image>().color = Color.green;
		RightLight.GetComponent<Image>().color = Color.red;
	}

	// Update is called once per frame
	void Update ()
	{
		if(slider)
		{
			// For example, -0.7 snaps to -1 and sets moveLeft; exactly -0.5 or 0.5 matches no
			// branch, so the value and flags stay as they were.
			if(slider.value>=-1  && slider.value < -0.5f)
			{
				slider.value = -1;
				AssignColor(Color.green,Color.red,Color.red);
				moveLeft = true;
			}
			else if(slider.value>-0.5f && slider.value<0.5f)
			{
				slider.value = 0;
				AssignColor(Color.red,Color.green,Color.red);
				moveCenter = true;
			}
			else if(slider.value>0.5 && slider.value<=1)
			{
				slider.value = 1;
				AssignColor(Color.red,Color.red,Color.green);
				moveRight = true;
			}
		}
	}

	void AssignColor(Color leftC,Color centerC,Color rightC)
	{
		// All flags are cleared here, which is why each caller sets its own flag only after
		// calling this.
		moveLeft = false;
		moveCenter = false;
		moveRight= false;
		LeftLight.GetComponent<Image>().color = leftC;
		CenterLight.GetComponent<Image>().color = centerC;
		RightLight.GetComponent<Image>().color = rightC;
	}
	public void GoStraight()
	{
		// Does nothing while isCrossingSliderActive is true; otherwise it recentres the slider,
		// and Update sets the flags on the next frame.
		if(!isCrossingSliderActive)
		{
			slider.value = 0;
			LeftLight.GetComponent<Image>().color = Color.red;
			CenterLight.GetComponent<Image>().color = Color.green;
			RightLight.GetComponent<Image>().color = Color.red;
		}
	}
}
