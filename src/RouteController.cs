/*
 * On scene start, saves routeNo to the RouteNo pref, keeps only the route at the SelectedLevel
 * index, and switches off every crossing junction.
 */
using UnityEngine;

public class RouteController : MonoBehaviour {

	public GameObject[] Routes;
	public GameObject[] CrossingJunctions;

	public int routeNo;

	public int levelNum;
	public GameObject Joystick;
	public GameObject TPCharacter;
	public GameObject TrainControls;
	// Use this for initialization
	void Start () {

		PlayerPrefs.SetInt("RouteNo",routeNo);
		levelNum  = PlayerPrefs.GetInt("SelectedLevel");
		initRoutes();
		initCrossingJunctions();
	}

	void initRoutes()		// Set the Selected Route Actve
	{
		for(int i=0;i<Routes.Length;i++)
		{
			// With SelectedLevel 2, Routes[2] is activated and every other entry is destroyed; an
			// index outside the array destroys them all.
			if(i==PlayerPrefs.GetInt("SelectedLevel"))
			{
				Routes[i].SetActive(true);
			}
			else
			{
				Destroy(Routes[i]);
			}
		}
	}

	void initCrossingJunctions()			// Set All crossing Junction OFF
	{
		for(int i = 0;i<CrossingJunctions.Length;i++)
		{
			CrossingJunctions[i].SetActive(false);
		}

	}

}
