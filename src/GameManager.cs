/*
 * Runs the gameplay scene from a static instance. It picks the active train model and driver,
 * switches between the inner cab view and several orbit camera presets, and handles pause, crash,
 * failure, completion, restart and level progress. Each orbit preset turns on CameraMain, sends it
 * height, distance and target-height values, moves forCamra to the matching camPositions entry and
 * hides the cab models. Pause, failure and completion freeze time at timeScale 0 and show an ad.
 * Level progress and selection persist in PlayerPrefs.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance { get; set; }

    /// <summary>
    /// Index into camPositions for the current view, as the camera methods set it: 0 left, 1 rear,
    /// 2 right, 3 front, 4 inner, 5 rear near.
    /// </summary>
    public static int currentCam = 4;

    public GameObject[] Trains;

    public GameObject prePostStationAnimationScene;
    public GameObject gamePlayUI;

    public GameObject db_blue;
    public GameObject db_brown, db_steam, db_defaultSteam;

    public GameObject hands;

    public GameObject CameraMain, CameraInner, CameraPassengerPick, CameraPassengerDrop;
    public GameObject destinationPassengers;
    public GameObject CanvasMain, filler1, filler2, filler3, filler4, OilfillingBar, taptoContinueBtn, fillerBtn;
    public Animator fillBtn;
    public GameObject forCamra, Drivers,PoliceDriver,PrisonerDriver ;
    public int levelno;


    public Transform[] camPositions;
    public GameObject pauseMenu,levelFailedMenu,levelCompleteMenu,crashedScreen ;
    public SoundController soundController;
    public GameObject[] CamButtons;

    private bool isHornPlaying = false;
    
    /// <summary>
    /// Horn and HornStop set this flag alongside the button audio.
    /// </summary>
    public bool IsHornPlaying
    {
        get
        {
            return isHornPlaying;
        }
        set
        {
            isHornPlaying = value;
        }
    }
  
    public void Train_Models()
    {
        for(int i=0;i<Trains.Length;i++)
        {
            // Only the entry at SELECTED_TRAIN stays active. An index outside the array hides
            // every train.
            if(i == SelectionManager.SELECTED_TRAIN)
            {
                Trains[i].SetActive(true);
            }
            else
            {
                Trains[i].SetActive(false);
            }
        }
    }
   public GameObject LoadingScreen;
    public GameplayController gpController;
    void Awake()
    {
        // Assigned in Awake, so the instance is available to other scripts' Start methods.
        instance = this;

        gpController = FindObjectOfType<GameplayController>();
        // Time.timeScale is global and outlives scene loads, so it is reset here. Otherwise a
        // scene reloaded after a pause, failure or completion would start frozen.
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        levelFailedMenu.SetActive(false);
        crashedScreen.SetActive(false);
        levelCompleteMenu.SetActive(false);
        CameraInner.SetActive(true);
    }

    void Start()
    {
        // A missing key reads as 0. Level 0 gets the police driver, and every other level gets the
        // prisoner driver.
        levelno = PlayerPrefs.GetInt("SelectedLevel") ;
        if (levelno == 0)
        {
            PoliceDriver.SetActive(true);
        }
        else
        {
            PrisonerDriver.SetActive(true);

        }


        LoadingScreen.SetActive(false);
        // The key is created with 0 only on the first run; later runs keep the stored value.
        if (!PlayerPrefs.HasKey("1stLogin"))
        {
            PlayerPrefs.SetInt("1stLogin", 0);
        }
    }
    void Update()
    {
       
    }
    public void TogglePrePostStationAnimationScene(bool check)
    {
        prePostStationAnimationScene.SetActive(check);
    }
    public void ToggleGamePlayUI(bool check)
    {
        gamePlayUI.SetActive(check);
    }
    public void innerCamNow()
    {
        gpController.InnerCamDB.SetActive(true);
        Drivers.SetActive(true);
        // Uses the last camPositions entry rather than currentCam, and leaves currentCam
        // unchanged.
        forCamra.transform.position = camPositions[camPositions.Length - 1].position;
        forCamra.transform.rotation = camPositions[camPositions.Length - 1].rotation;
        ChangeTrain();
        CameraInner.SetActive(true);
        CameraMain.SetActive(false);
    }
    public void changeCameraNow()
    {
        // Acts as a toggle: the inner view switches to the rear orbit, and any other view switches
        // back to inner.
        if (CameraInner.activeInHierarchy)
        {
            RearCam();
            Debug.Log("rear cam now.");
        }
        else
        {
            innerCamNow();
             Debug.Log("inner cam now.");
        }
    }
   public void ChangeTrain()
    {
        Debug.Log("Changing Train");
        // Values 0 to 3 each show one cab model and hide the other three. Other values change
        // nothing.
        if (SelectionManager.SELECTED_TRAIN == 0)
        {
            Debug.Log("TrainChange");
            db_brown.SetActive(true);
            db_blue.SetActive(false);
            db_defaultSteam.SetActive(false);
            db_steam.SetActive(false);
        }
        if (SelectionManager.SELECTED_TRAIN == 1)
        {
            Debug.Log("TrainChange");
            db_brown.SetActive(false);
            db_blue.SetActive(true);
            db_defaultSteam.SetActive(false);
            db_steam.SetActive(false);
        }
        if (SelectionManager.SELECTED_TRAIN == 2)
        {
            Debug.Log("TrainChange");
            db_brown.SetActive(false);
            db_blue.SetActive(false);
            db_defaultSteam.SetActive(false);
            db_steam.SetActive(true);
        }
        if (SelectionManager.SELECTED_TRAIN == 3)
        {
            Debug.Log("TrainChange");
           
            db_brown.SetActive(false);
            db_blue.SetActive(false);
            db_defaultSteam.SetActive(true);
            db_steam.SetActive(false);
        }
    }
    public void pauseGame()
    {
        AdInitializer.ShowGamePausedAdd();
        pauseMenu.SetActive(true);
        // At timeScale 0, physics and scaled-time updates stop until resumeGame restores 1.
        Time.timeScale = 0;
    }
    public void resumeGame()
    {
        soundController.BtnAudioSource.Play();
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    public void restartGame()
    {
        LoadingScreen.SetActive(true);
        // Reloads the current scene by build index. The new scene's Awake sets timeScale back to
        // 1.
        Application.LoadLevel(Application.loadedLevel);
        AdInitializer.ShowGameStartedAdd();
    }
    public void levelFailed()
    {
        levelFailedMenu.SetActive(true);
        // The crash screen is hidden once the failure menu shows.
        crashedScreen.SetActive(false);
        AdInitializer.ShowGameFaillScreenAdd();
        Time.timeScale = 0;
    }
    public void Crashed()
    {
        FrontCam();
        crashedScreen.SetActive(true);
        // Invoke runs on scaled time, so this delay elapses while the game is still running.
        // levelFailed then pauses it.
        Invoke("levelFailed", 4);
    }
    public void levelComplete()
    {
        // The ad call comes before the menu is shown and time is frozen.
        AdInitializer.ShowGameCompleteScreenAdd();
        levelCompleteMenu.SetActive(true);
        Time.timeScale = 0;
    }

    public void Horn()
    {
        soundController.BtnAudioSource.Play();
        IsHornPlaying = true;
    }
    public void HornStop()
    {
        soundController.BtnAudioSource.Stop();
        IsHornPlaying = false;
    }
    public void changeCamra()
    {
        // Hides all four cab models and turns off drag orbit and pinch zoom. Of the callers here,
        // only RearCam turns them back on.
        db_brown.SetActive(false);
        db_blue.SetActive(false);
        db_defaultSteam.SetActive(false);
        db_steam.SetActive(false);
        CameraMain.GetComponent<DragMouseOrbit>().enabled = false;
        CameraMain.GetComponent<PinchZoom>().enabled = false;
    }
    /// <summary>
    /// Hides both the inner and main cameras and shows destinationPassengers instead.
    /// </summary>
    public void PassengerDropCamNow()
    {
        CameraInner.SetActive(false);
        CameraMain.SetActive(false);
        destinationPassengers.SetActive(true);
    }
    public void innerCam()
    {
        CameraInner.SetActive(true);
        CameraMain.SetActive(false);
        currentCam = 4;
        // Fixes the view at index 4 and disables the orbit controls on CameraMain, which is
        // inactive here.
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        ChangeTrain();
        CameraMain.GetComponent<DragMouseOrbit>().enabled = false;
        CameraMain.GetComponent<PinchZoom>().enabled = false;
    }
    public void FrontCam()
    {
        CameraInner.SetActive(false);
        CameraMain.SetActive(true);
        // SendMessage calls the named method on CameraMain's components. With no options given, a
        // missing receiver logs an error.
        CameraMain.SendMessage("SetHeight", 5.9f);
        CameraMain.SendMessage("SetDistance", 17.1f);
        CameraMain.SendMessage("SetTargetHeightRatio", 0.5f);
        currentCam = 3;
        Debug.Log("value of currentCam NOW IS : " + currentCam);
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        changeCamra();
    }
    public void RearCam()
    {
        gpController.InnerCamDB.SetActive(false);
        Drivers.SetActive(false);
        CameraInner.SetActive(false);
        CameraMain.SetActive(true);
        CameraMain.SendMessage("SetHeight", 102.7f);
        CameraMain.SendMessage("SetDistance", 53.9f);
        CameraMain.SendMessage("SetTargetHeightRatio", 0.0f);
        currentCam = 1;
        Debug.Log("value of currentCam NOW IS : " + currentCam);
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        changeCamra();
        // The rear view is the only preset here that turns drag orbit and pinch zoom back on after
        // changeCamra.
        CameraMain.GetComponent<DragMouseOrbit>().enabled = true;
        CameraMain.GetComponent<PinchZoom>().enabled = true;
    }
    public void RearCamNear()
    {
        CameraInner.SetActive(false);
        CameraMain.SetActive(true);
        CameraMain.SendMessage("SetHeight", 26.5f);
        CameraMain.SendMessage("SetDistance", 45.7f);
        CameraMain.SendMessage("SetTargetHeightRatio", 0.0f);
        currentCam = 5;
        Debug.Log("value of currentCam NOW IS : " + currentCam);
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        changeCamra();
    }
    public void LeftCam()
    {
        CameraInner.SetActive(false);
        CameraMain.SetActive(true);
        CameraMain.SendMessage("SetHeight", 45.7f);
        CameraMain.SendMessage("SetDistance", 47.9f);
        CameraMain.SendMessage("SetTargetHeightRatio", 0.2f);
        currentCam = 0;
        Debug.Log("value of currentCam NOW IS : " + currentCam);
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        changeCamra();
    }
    public void RightCam()
    {
        CameraInner.SetActive(false);
        CameraMain.SetActive(true);
        CameraMain.SendMessage("SetHeight", 45.7f);
        CameraMain.SendMessage("SetDistance", 47.9f);
        CameraMain.SendMessage("SetTargetHeightRatio", 0.2f);
        currentCam = 2;
        Debug.Log("value of currentCam NOW IS : " + currentCam);
        forCamra.transform.position = camPositions[currentCam].position;
        forCamra.transform.rotation = camPositions[currentCam].rotation;
        changeCamra();
    }
    private void unlockLevels(int number)
    {
        // The number is raised before the switch, so currentLevel 0 sets "levelTwo" to 1. Level 9
        // becomes 10, which matches no case and unlocks nothing.
        number++;
        Debug.Log("What is level number : " + number);
        switch (number)
        {
            case 0:
                PlayerPrefs.SetInt("levelOne", 1);
                break;
            case 1:
                PlayerPrefs.SetInt("levelTwo", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("levelThere", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("levelFour", 1);
                break;
            case 4:
                PlayerPrefs.SetInt("levelFive", 1);
                break;
            case 5:
                PlayerPrefs.SetInt("levelSix", 1);
                break;
            case 6:
                PlayerPrefs.SetInt("levelSeven", 1);
                break;
            case 7:
                PlayerPrefs.SetInt("levelEight", 1);
                break;
            case 8:
                PlayerPrefs.SetInt("levelNine", 1);
                break;
            case 9:
                PlayerPrefs.SetInt("levelTen", 1);
                break;
        }
    }
    public void nextLevel()
    {
        // Unlocks the following level, advances the static currentLevel, saves it as
        // SelectedLevel, then loads the "loading" scene. For example, currentLevel 2 unlocks
        // levelFour and saves 3.
        unlockLevels(PlayerPositionManager.currentLevel);
        PlayerPositionManager.currentLevel++;
        PlayerPrefs.SetInt("SelectedLevel", PlayerPositionManager.currentLevel);
        Application.LoadLevel("loading");
    }
    public void backToMain()
    {
        LoadingScreen.SetActive(true);
        Application.LoadLevel("MainMenu");
        // Sets timeScale back to 1 so the main menu does not start paused after a pause or a
        // result screen.
        Time.timeScale = 1;
        AdInitializer.ShowBackToMainMenuScreenAdd();
    }

    public void FillerBtnClick()
    {
        filler1.SetActive(true);
        filler2.SetActive(true);
        filler3.SetActive(true);
        filler4.SetActive(true);
        OilfillingBar.SetActive(true);
        fillBtn.enabled = false;
        // After 9 seconds of scaled time, EngineGo hides the filler UI and shows the continue
        // button.
        Invoke("EngineGo", 9);
    }
    public void EngineGo()
    {
        OilfillingBar.SetActive(false);
        filler1.SetActive(false);
        filler2.SetActive(false);
        filler3.SetActive(false);
        filler4.SetActive(false);
        fillerBtn.SetActive(false);
        taptoContinueBtn.SetActive(true);
    }

}
