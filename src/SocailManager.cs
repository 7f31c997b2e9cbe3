/*
 * Runs the main menu. It opens the language, social and settings panels one at a time over
 * BlackOut. It sets the GameMode, FreeMode and Menu prefs that SelectionManager reads before
 * loading a scene, and switches global audio through SOUND. Start resets both mode prefs to 0.
 */
using UnityEngine;

public class SocailManager : MonoBehaviour {
    public static int SOUND = 1;

    public GameObject Menu, Settings,SocialBtn,SocialPanel,LangBtn,LangPanel,BlackOut,Sounds,Loading;

	// Use this for initialization
	void Start () 
	{

		Loading.SetActive (false);
		// With both prefs cleared, a scene entered without gotoLevel or startFreePlay falls into
		// SelectionManager's menu branch.
		PlayerPrefs.SetInt ("GameMode", 0);
		PlayerPrefs.SetInt ("FreeMode", 0);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void LanguageBtnClicked ()
	{
		Sounds.SendMessage ("ButtonClick");
		Debug.Log ("clicked");

		BlackOut.SetActive (true);
		LangPanel.SetActive (true);
		// Opening one panel hides the other two, so at most one of the three is open.
		if (Settings || SocialPanel) {
			Settings.SetActive (false);
			SocialPanel.SetActive (false);
		}
	}

	public void CloseClicked ()
	{
		LangPanel.SetActive (false);
	}

	public void SocialBtnClick ()
	{
		Sounds.SendMessage ("ButtonClick");
		BlackOut.SetActive (true);
		SocialPanel.SetActive (true);
		if (Settings || LangPanel) {
			Settings.SetActive (false);
			LangPanel.SetActive (false);
		}
	}

	public void ExitClicked ()
	{
		SocialPanel.SetActive (false);
	}

	public void SettingsBtn ()
	{
		Sounds.SendMessage ("ButtonClick");
		BlackOut.SetActive (true);
		Settings.SetActive (true);
		if (SocialPanel || LangPanel) {
			SocialPanel.SetActive (false);
			LangPanel.SetActive (false);
		}
	}

	public void ExitSettings ()
	{
		Settings.SetActive (false);
	}
		
	public void openThisLink (string link)
	{
		Application.OpenURL (link);
	}

	public void gotoLevel (string levelName)
	{
		Sounds.SendMessage ("ButtonClick");
		PlayerPrefs.SetInt ("Menu", 0);
		AdInitializer.ShowStartButtonPressAdd();
        Loading.SetActive(true);
		Application.LoadLevel(levelName);
		// Application.LoadLevel completes after this frame, so these prefs are already set when
		// the next scene's SelectionManager.Start reads them.
		PlayerPrefs.SetInt("GameMode",1);
		PlayerPrefs.SetInt("FreeMode",0);
	}
	public void selectionMenu (string levelName)
	{
		Sounds.SendMessage ("ButtonClick");
		PlayerPrefs.SetInt("Menu",1);
		Loading.SetActive (true);
		Application.LoadLevel (levelName);
        
    }
	public void startFreePlay(string levelName)
	{
        
        PlayerPrefs.SetInt("GameMode", 0);
		PlayerPrefs.SetInt("FreeMode",1);
		PlayerPositionManager.currentLevel = 10;
		Debug.Log("Start free play: " + PlayerPositionManager.currentLevel);
		Application.LoadLevel(levelName);
	}
	public void quitGame()
	{
	
		Application.Quit();
	}

	public void RateUs ()
	{
		AdInitializer.RateUsButtonPress ();
	}
	public void MoreApps()
	{
		AdInitializer.MoreAppsButtonPress ();
	}
	public void SoundON_OFF(int number)
	{
		// SOUND 0 mutes AudioListener and 1 restores full volume; any other number is stored but
		// changes nothing.
		SOUND = number;
		SoundSettings ();
		Debug.Log (" sound is " + SOUND);
	}
	void SoundSettings()
	{
		if (SOUND == 0)
		{
			SoundOff ();
		}
		else if (SOUND == 1)
		{
			SoundOn ();
		}
	}

	public void SoundOff()
	{
		AudioListener.volume = 0;
		Debug.Log (" sound is off ");
	}
	public void SoundOn()
	{
		AudioListener.volume = 1;
		Debug.Log (" sound is on ");
	}
}
