/*
 * Runs the in-game menu: a sliding button bar, a help slide and five panels for tanks, train or
 * steam engine, weather, environment and settings, of which at most one is open at a time. Each
 * panel method is a toggle. If its flag is off, it opens its panel, hides the other panels and
 * clears their flags. If its flag is on, it closes only its own panel. hideBTNs slides the bar out
 * and closes every panel and flag. On first run, Update shows the bar and queues Hide, which
 * closes the bar again.
 */
using UnityEngine;

public class ChangeManager : MonoBehaviour {

	/// <summary>
	/// Each flag records whether its panel is open, and the show methods read it to choose between
	/// opening and closing, so any code that activates a panel directly must also set the matching
	/// flag.
	/// </summary>
	public bool weatherOn=false,EnvOn=false,EngineOn=false,TanksOn=false,SettingsOn=false;

	public Animator buttomAnimation,HelpAnimation,tutorialAnim;

	public GameObject helpBtn,exitBtn,showBTN,hideBTN;
	public GameObject  weather,environment,settings, tanks, train,SteamEngine;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While 1stLogin is 0, the buttons show and one Hide is queued for 7 seconds later. Hide
		// sets the pref to 1, and that stops the queuing.
		if (PlayerPrefs.GetInt ("1stLogin") == 0 && !IsInvoking ("Hide"))
		{
			showBTNs ();
			Invoke ("Hide",7);
		}
	}

	public void Hide ()
	{
		PlayerPrefs.SetInt ("1stLogin", 1);
		hideBTNs ();
	}

	public void ShowHelp ()
	{
		// The two animator bools are always set as an opposite pair; HideHelp sets the reverse
		// pair and swaps which of the help and exit buttons is visible.
		HelpAnimation.SetBool ("isSlideIn", true);
		HelpAnimation.SetBool ("isSlideOut", false);
		helpBtn.SetActive (false);
		exitBtn.SetActive (true);
	}

	public void HideHelp ()
	{
		HelpAnimation.SetBool ("isSlideIn", false);
		HelpAnimation.SetBool ("isSlideOut", true);
		helpBtn.SetActive (true);
		exitBtn.SetActive (false);
	}

	public void showBTNs ()
	{
		buttomAnimation.SetBool ("isSlideIn", true);
		buttomAnimation.SetBool ("isSlideOut", false);
		showBTN.SetActive (false);
		hideBTN.SetActive (true);
	}
	public void hideBTNs ()
	{
		buttomAnimation.SetBool ("isSlideIn", false);
		buttomAnimation.SetBool ("isSlideOut", true);
		showBTN.SetActive (true);
		hideBTN.SetActive (false);
		// Closing the bar also closes every panel and clears every flag, so the next call to any
		// show method opens its panel instead of toggling it off.
		weather.SetActive (false);
		environment.SetActive (false);
		tanks.SetActive (false);
		train.SetActive (false);
		SteamEngine.SetActive (false);
		settings.SetActive (false);
		weatherOn = EnvOn = EngineOn = TanksOn = SettingsOn = false;
	}
	public void TanksShow ()
	{
		if (!TanksOn) {
			tanks.SetActive (true);
			train.SetActive (false);
			weather.SetActive (false);
			environment.SetActive (false);
			settings.SetActive (false);
			SteamEngine.SetActive (false);
			weatherOn = EnvOn = EngineOn = SettingsOn = false;
			TanksOn = true;
		} else {
			// Only this panel needs hiding because the open branch already hid the others.
			tanks.SetActive (false);
			TanksOn = false;
		}
	}
	public void TrainShow()
	{
		if (!EngineOn)
		{
            tanks.SetActive (false);
			weather.SetActive (false);
			environment.SetActive (false);
			settings.SetActive (false);
			// Trains 0 and 1 use the train panel; any other value, such as 2, opens SteamEngine
			// instead.
			if ((SelectionManager.SELECTED_TRAIN == 0) || (SelectionManager.SELECTED_TRAIN == 1)) {
				train.SetActive (true);
			} else {
				SteamEngine.SetActive (true);
			}
			weatherOn = EnvOn = TanksOn = SettingsOn = false;
			EngineOn = true;

		} else
		{
			// Both engine panels are hidden because the open one is not recorded, and
			// SELECTED_TRAIN may have changed since it opened.
			SteamEngine.SetActive (false);
			train.SetActive (false);
			EngineOn = false;
		}
	}
	public void WeatherShow ()
	{
		if (!weatherOn) {
			weather.SetActive (true);
			environment.SetActive (false);
			settings.SetActive (false);
			tanks.SetActive (false);
			train.SetActive (false);
			SteamEngine.SetActive (false);
			EnvOn = EngineOn = TanksOn = SettingsOn = false;
			weatherOn = true;
		} else {
			weather.SetActive (false);
			weatherOn = false;
		}
	}

	public void Envshow()
	{
		if (!EnvOn) {
			environment.SetActive (true);
			weather.SetActive (false);
			settings.SetActive (false);
			tanks.SetActive (false);
			train.SetActive (false);
			SteamEngine.SetActive (false);
			weatherOn = EngineOn = TanksOn = SettingsOn = false;
			EnvOn = true;
		} else {
			environment.SetActive (false);
			EnvOn = false;
		}
	}
	
	public void Settings()
	{
		if (!SettingsOn) {
			settings.SetActive (true);
			environment.SetActive (false);
			weather.SetActive (false);
			tanks.SetActive (false);
			train.SetActive (false);
			SteamEngine.SetActive (false);
			weatherOn = EnvOn = EngineOn = TanksOn = false;
			SettingsOn = true;
		} else {
			settings.SetActive (false);
			SettingsOn = false;
		}

	}

}
