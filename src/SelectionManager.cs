/*
 * Holds the player's train, cart, environment and weather choices in static fields that other
 * scripts such as CartChanger and ChangeManager read. Start uses the GameMode and FreeMode prefs
 * to choose between the level selection view and the vehicle selection view. The buttons then move
 * between these views behind BlackOut after a 0.5 s Invoke, or load the loading or MainMenu scene.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour {
	/// <summary>
	/// These fields are static, so their values survive scene loads within the running game.
	/// </summary>
	public static int SELECTED_TRAIN = 0;	// 0=local train,1=bullet train, 2=steam engine, 3 =smart train
	public static int SELECTED_CART = 0;	// 0 = Passenger Carriage, 1 =coal wagon,2 =passenger wagon,3 =refrigeration trailer,4 =tanker
	public static int SELECTED_ENVIRNMENT = 0;	// 0=Winter seson,1=summer season,2=autium season
	public static int SELECTED_WEATHER = 2;  // 0=rainy,1=dust storm,2=clear day,3=sand strom

	public GameObject vehicle;
	public GameObject vehicleCam;
	public GameObject Cam2;
	public GameObject VehicleSelectionCanvas;
	public GameObject LevelSelection;
	public GameObject BlackOut;

	// Use this for initialization
	void Start ()
	{
		// GameMode is checked first, so if both prefs are 1, level selection wins; the free mode
		// and menu branches set identical states.
		if(PlayerPrefs.GetInt("GameMode") == 1)  // Game Play
		{
			VehicleSelectionCanvas.SetActive(false);
			Debug.Log("GameMode");
			LevelSelection.SetActive(true);
			vehicle.SetActive(false);
			vehicleCam.SetActive(false);
			Cam2.SetActive(true);

		}
		else if(PlayerPrefs.GetInt("FreeMode") == 1) // FreeMode
		{
			Debug.Log("FreeMode");
			VehicleSelectionCanvas.SetActive(true);
			vehicle.SetActive(true);
			vehicleCam.SetActive(true);
			Cam2.SetActive(false);
			LevelSelection.SetActive(false);
		}

		else  // Menu
		{
			VehicleSelectionCanvas.SetActive(true);
			vehicle.SetActive(true);
			vehicleCam.SetActive(true);
			Cam2.SetActive(false);
			LevelSelection.SetActive(false);
		}
	}

	public void GoBtnClick()
	{
		// Free mode skips level selection and loads the loading scene at once; otherwise the
		// switch to level selection waits 0.5 s.
		if(PlayerPrefs.GetInt("FreeMode") == 1)
		{
			Application.LoadLevel("loading");
		}
		else
		{
			Invoke("GoBtnClickAfterDelay", 0.5f);
		}
	}
	public void GoBtnClickAfterDelay()
	{
		BlackOut.SetActive(false);
		LevelSelection.SetActive(true);
		Cam2.SetActive(true);
		VehicleSelectionCanvas.SetActive(false);
		vehicle.SetActive(false);
		vehicleCam.SetActive(false);
	}
	public void LevelGoBtnClick()
	{
		Application.LoadLevel("loading");
	}
	public void startGameNow()
	{
		Application.LoadLevel("loading");
	}
	public void backToMain()
	{
		Application.LoadLevel("MainMenu");
	}
	public void BackToVehicleSelection()
	{
		BlackOut.SetActive(true);
		Cam2.SetActive(false);
		// The Menu pref is set to 1 by SocailManager.selectionMenu and to 0 by gotoLevel, and it
		// decides whether back returns to vehicle selection here or loads the main menu.
		if(PlayerPrefs.GetInt("Menu") == 1)
		{
			Invoke("BlackOutController",0.5f);
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
	}
	public void BlackOutController()
	{
		BlackOut.SetActive(false);
		LevelSelection.SetActive(false);
		VehicleSelectionCanvas.SetActive(true);
		vehicle.SetActive(true);
		vehicleCam.SetActive(true);
	}
	public void selectTrain(int trainNumber)
	{
		Debug.Log("Selected Train Is :" + trainNumber);
		// The value is stored unchecked, and ChangeManager treats any value other than 0 or 1 as
		// the steam engine.
		SELECTED_TRAIN = trainNumber;
	}
	public void selectCart(int cartNumber)
	{
		Debug.Log("Selected Cart Is :" + cartNumber);
		SELECTED_CART = cartNumber;
	}
	public void selectEnvirnmnet(int envirnmnetNumber)
	{
		Debug.Log("Selected Envirment Is :" + envirnmnetNumber);
		SELECTED_ENVIRNMENT = envirnmnetNumber;
	}
	public void selectWeather(int WeatherNumber)
	{
		Debug.Log("Selected Weather Is :" + WeatherNumber);
		SELECTED_WEATHER = WeatherNumber;
	}
	public void WatchVideoAd()
	{
		AdInitializer.ShowUnityAdIncentivized();
		Debug.Log (" i m here in ShowUnityAdIncentivized Click");
	}
}
