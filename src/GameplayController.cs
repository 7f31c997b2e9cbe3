/*
 * Sets up a gameplay scene from the level and vehicle stored in PlayerPrefs. Start chooses on-foot
 * controls or train controls, keeps one route, and places the train engine on that route's
 * crossings. It then shows the objective panel with time paused, turns on the chosen train model
 * and applies its cabin textures. HideO resumes time behind a short blackout. Button handlers pass
 * calls on to GameManager and the ad calls. The passenger and destination handlers are looked up
 * in Start, so the door methods work only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayController : MonoBehaviour
{
    /// <summary>
    /// Filled from routesCrontroller.Routes in Start; the element whose index equals levelno is the
    /// route that is played.
    /// </summary>
    public GameObject[] route;
    public RouteController routesCrontroller;
    public GameObject MainCam;
    public GameObject Train;
    public GameObject TrainEngine;
    public GameObject BlackOut;
    /// <summary>
    /// Read from "SelectedLevel" and used directly as an index into route and as the ObjectiveTexts
    /// case, so level one of the menu is index 0.
    /// </summary>
    public int levelno;
    public GameObject SignalWarning;
    public GameManager gpControllerMain;
    public Text ObjectiveText;
    public GameObject Objective;
    public Text CoinsText;
    public GameObject[] Trains;
    public Material[] CabinMat;
    public GameObject InnerCamDB;
    /// <summary>
    /// Each of Train0 to Train3 holds one texture per CabinMat entry, in the same order, so each
    /// must be at least as long as CabinMat.
    /// </summary>
    public Texture[] Train0;
    public Texture[] Train1;
    public Texture[] Train2;
    public Texture[] Train3;

    public GameObject Player;
    public GameObject TrainControls;
    public GameObject Joystick,TpsCam;
    public GameObject DoorBtn,CloseDoorBtn;
    public GameObject HealthBar, HitBtn;
    /// <summary>
    /// PPH and DH are found in Start and stay null until then.
    /// </summary>
    private PassengerPickHandler PPH;
    private DestinationHandler DH;
    public SoundController soundController;
    void Start()
    {
        Debug.Log("Total Levels" + PlayerPrefs.GetInt("TotalLevels"));
        route = routesCrontroller.Routes;
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved choice the scene plays
        // index 0.
        levelno = PlayerPrefs.GetInt("SelectedLevel");
        // Index 1 is played on foot: player, joystick, third-person camera, health bar and hit
        // button are shown, and train and door controls are hidden. Every other index hides the
        // on-foot objects and shows the train controls.
        if (levelno == 1)
        {
            Player.SetActive(true);
            Joystick.SetActive(true);
            TpsCam.SetActive(true);
            TrainControls.SetActive(false);
            DoorBtn.SetActive(false);
            CloseDoorBtn.SetActive(false);
            HealthBar.SetActive(true);
            HitBtn.SetActive(true);
            Debug.Log("level 2 settings.");
        }
        else
        {
            Player.SetActive(false);
            Joystick.SetActive(false);
            TpsCam.SetActive(false);
            HealthBar.SetActive(false);
            HitBtn.SetActive(false);
            TrainControls.SetActive(true);
        }

        // This runs after the else branch, so index 2 keeps the train controls, hides both door
        // buttons and turns on InnerCamDB.
        if(levelno == 2)
        {
            DoorBtn.SetActive(false);
            CloseDoorBtn.SetActive(false);
            InnerCamDB.SetActive(true);
            Debug.Log("Door buttons are hide cz it is level num 3.");
        }
        gpControllerMain = FindObjectOfType<GameManager>();
        PPH = FindObjectOfType<PassengerPickHandler>();
        DH = FindObjectOfType<DestinationHandler>();
        // The route is set up before ObjectiveTextDisplay, which sets Time.timeScale to 0 and so
        // pauses the scene straight after placement.
        initRoutes(levelno);
        Debug.Log("Level Number in Start is  " + levelno);
        ObjectiveTextDisplay();
        Train_Models();
        CabinTextures();
    }

    void Update()
    {
        // Coins are read again each frame, so a change made elsewhere, such as
        // LockController.Purchase, shows up without any notification.
        CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }
    public void Train_Models()
    {
        // Exactly one model stays active when the index is in range. For example, SelectedVehicle
        // 2 with four trains turns off 0, 1 and 3 and turns on 2. An index outside the array turns
        // every model off.
        int selectedIndex = PlayerPrefs.GetInt("SelectedVehicle");
        for (int i = 0; i < Trains.Length; i++)
        {
            if (i == selectedIndex)
            {
                Trains[i].SetActive(true);
            }
            else
            {
                Trains[i].SetActive(false);
            }
        }
    }

    public void CabinTextures()
    {
        // The vehicle index picks a texture array, and material i gets texture i. Values other
        // than 0 to 3 leave the materials as they are. These are Material objects rather than
        // per-renderer copies, so the change reaches every renderer that shares a material.
        int num = PlayerPrefs.GetInt("SelectedVehicle");
        for (int i = 0; i < CabinMat.Length; i++)
        {
            if (num == 0)
            {
                CabinMat[i].SetTexture("_MainTex", Train0[i]);
            }
            else if (num == 1)
            {
                CabinMat[i].SetTexture("_MainTex", Train1[i]);
            }
            else if (num == 2)
            {
                CabinMat[i].SetTexture("_MainTex", Train2[i]);
            }
            else if (num == 3)
            {
                CabinMat[i].SetTexture("_MainTex", Train3[i]);
            }
        }
    }

    public void ObjectiveTextDisplay()
    {
        Objective.SetActive(true);
        // A time scale of 0 freezes scaled-time movement and delayed Invokes until HideO sets it
        // back to 1.
        Time.timeScale = 0;
        ObjectiveTexts(levelno);
    }



    /// <summary>
    /// Only the route at index levelno is kept, and every other route is deactivated. For the kept
    /// route, every crossing is visited in order and the engine is moved each time, so it ends at
    /// the last crossing's StartPosition. With three crossings, for example, the engine starts at
    /// the third one.
    /// </summary>
    void initRoutes(int no)
    {
        for (int rI = 0; rI < route.Length; rI++)
        {
            if (rI == levelno)
            {
                Debug.Log("level number in initRoute is " + levelno);
                RouteHandler routeHandler = route[rI].GetComponent<RouteHandler>();
                Debug.Log("route num in initRoute is " + route[rI]);
                for (int cIndex = 0; cIndex < routeHandler.ActiveCrossingInfo.Length; cIndex++)
                {
                    TrainEngine.transform.position = routeHandler.ActiveCrossingInfo[cIndex].StartPosition.position;
                    TrainEngine.transform.rotation = routeHandler.ActiveCrossingInfo[cIndex].StartPosition.rotation;
                    routeHandler.ActiveCrossingInfo[cIndex].EndObject.SetActive(true);
                    //init all crossing tracks
                    TrackSetting(routeHandler.ActiveCrossingInfo[cIndex]);
                }
            }
            else
            {
                route[rI].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The crossing is activated before its CrossingHandler is used. The three flags are checked
    /// independently, so more than one move can run, in left, centre, right order.
    /// </summary>
    void TrackSetting(CrossingInfo crossInfoObj)
    {
        crossInfoObj.CrossingObject.SetActive(true);
        CrossingHandler ch = crossInfoObj.CrossingObject.GetComponent<CrossingHandler>();
        if (crossInfoObj.LeftTrack)
        {
            ch.MoveLeftTrack();
        }
        if (crossInfoObj.CenterTrack)
        {
            ch.MoveCenterTrack();
        }
        if (crossInfoObj.RightTrack)
        {
            ch.MoveRightTrack();
        }
    }
    /// <summary>
    /// PassengerPickHandler.Start disables the door Animators, so they are turned back on here
    /// before DoorOpen sets their parameters. PPH's door button is then hidden.
    /// </summary>
    public void OpenDoor()
    {
        for (int i = 0; i < PPH.Door.Length; i++)
        {
            PPH.Door[i].gameObject.GetComponent<Animator>().enabled = true;
        }
        PPH.DoorOpen();
        PPH.DoorBtn.SetActive(false);
        Debug.Log("door is open now");
    }

    /// <summary>
    /// This is the same sequence for the destination doors: enable their Animators, open them, then
    /// hide the close button.
    /// </summary>
    public void DestinationDoorOpen()
    {
        for (int i = 0; i < DH.Doors.Length; i++)
        {
            DH.Doors[i].gameObject.GetComponent<Animator>().enabled = true;
        }
        DH.DoorOpen();
        DH.CloseDoorBtn.SetActive(false);
        Debug.Log("destination door is open now");
    }
    public void PauseBtn()
    {
        gpControllerMain.pauseGame();
    }
    public void LevelComplete()
    {
        // This call goes through the static GameManager.instance, while the button handlers use
        // gpControllerMain, which was found in Start.
        GameManager.instance.levelComplete();
    }
    public void LevelFailed()
    {
        GameManager.instance.levelFailed();
    }
    public void NextLevelBtn()
    {
        gpControllerMain.nextLevel();
    }
    public void ReplayBtn()
    {
        // The restart is requested first, and the ad call follows.
        gpControllerMain.restartGame();
        AdInitializer.ShowGameStartedAdd();
    }
    public void ResumeBtn()
    {
        gpControllerMain.resumeGame();
    }
    public void HomeBtn()
    {
        gpControllerMain.backToMain();
        AdInitializer.ShowBackToMainMenuScreenAdd();
    }

    public void ObjectiveTexts(int num)
    {
        // Cases 3 to 9 and the default all set the same text, so any index above 2 gets the
        // station-drop objective.
        switch (num)
        {
            case 0:
                ObjectiveText.text = "Prisoners Are Being Transferred To The Other Jail. Be Prepare for All the Situations.";
                break;

            case 1:
                ObjectiveText.text = "You Have Chance To Escape. Kill Two Gaurds. Keep Yourself Away From Laser Light.";
                break;

            case 2:
                ObjectiveText.text = "You Have The Control Now. Take these Prisoners to the Safe Station.";
                break;
            case 3:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 4:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 5:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 6:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 7:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 8:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            case 9:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
            default:
                ObjectiveText.text = "Drop these Prisoners to the other station. Beware of Sharp Turns and Signals.";
                break;
        }
    }
    public void ShowObjective()
    {
        // Unity's implicit bool check skips a missing or destroyed panel.
        if (Objective)
        {
            Objective.SetActive(true);
        }
    }
    public void HideO()
    {
        // Time is restored before Invoke is called. Invoke counts scaled time, so the 0.2 s delay
        // would not elapse while timeScale was 0. BlackOutController then hides both the blackout
        // and the objective.
        BlackOut.SetActive(true);
        Time.timeScale = 1;
        Invoke("BlackOutController", 0.2f);
    }
    public void BlackOutController()
    {
        BlackOut.SetActive(false);
        Objective.SetActive(false);
    }
}
