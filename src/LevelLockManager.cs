/*
 * Sets up the level selection toggles from unlock flags saved in PlayerPrefs. Awake reads the
 * flags for levels two to ten, and Start copies them into levelLocks, locks the toggles whose flag
 * is 0 and selects the last of the leading unlocked toggles. startLevel records the chosen level,
 * and the Go handlers load the "loading" scene or open the level panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLockManager : MonoBehaviour
{
    public GameObject levelSelectionBTNs;
    public GameObject SelectionPanel;
    public GameObject LevelSelection; 
    public GameObject[] buttons;
    int levelTwo;
    int levelThree;
    int levelFour;
    int levelFive;
    int levelSix;
    int levelSeven;
    int levelEight;
    int levelNine;
    int levelTen;
    /// <summary>
    /// Index i is the flag for button i. Index 0 is not written and stays 0; button 0 is made
    /// interactable directly in Start instead. buttons needs at least ten entries.
    /// </summary>
    int[] levelLocks = new int[10];

    void Awake()
    {
        // Awake runs before Start, so the flags are ready when Start copies them. A missing key
        // reads as 0, which means locked.
        levelTwo = PlayerPrefs.GetInt("levelTwo");
        levelThree = PlayerPrefs.GetInt("levelThere");
        levelFour = PlayerPrefs.GetInt("levelFour");
        levelFive = PlayerPrefs.GetInt("levelFive");
        levelSix = PlayerPrefs.GetInt("levelSix");
        levelSeven = PlayerPrefs.GetInt("levelSeven");
        levelEight = PlayerPrefs.GetInt("levelEight");
        levelNine = PlayerPrefs.GetInt("levelNine");
        levelTen = PlayerPrefs.GetInt("levelTen");
    }

    // Use this for initialization
    void Start()
    {
        levelLocks[1] = levelTwo;
        levelLocks[2] = levelThree;
        levelLocks[3] = levelFour;
        levelLocks[4] = levelFive;
        levelLocks[5] = levelSix;
        levelLocks[6] = levelSeven;
        levelLocks[7] = levelEight;
        levelLocks[8] = levelNine;
        levelLocks[9] = levelTen;
        lockUnlock();
        // When the static currentLevel is 10, no toggle is preselected.
        if (PlayerPositionManager.currentLevel != 10)
        {
            ToggleManager();
        }
        // lockUnlock starts at index 1, so the first level's toggle is made interactable here.
        buttons[0].GetComponent<Toggle>().interactable = true;

    }

    /// <summary>
    /// Locks button i when its flag is 0 and unlocks it for any other value.
    /// </summary>
    void lockUnlock()
    {
        for (int i = 1; i < levelLocks.Length; i++ )
        {
            int num = levelLocks[i];
            if (num == 0)
            {
                Debug.Log("value of num is now  " + num);
                buttons[i].transform.GetComponent<Toggle>().interactable = false;
            }
            else
            {
                buttons[i].transform.GetComponent<Toggle>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Counts the interactable buttons before the first locked one and turns on the last of them.
    /// For example, if buttons 0 to 3 are interactable and 4 is not, i becomes 4 and buttons[3] is
    /// selected.
    /// </summary>
    void ToggleManager()
    {
        int i = 0;
        for (int j = 0; j < buttons.Length; j++)
        {
            if (buttons[j].transform.GetComponent<Toggle>().interactable == false)
            {
                break;
            }
            else
            {
                i++;
            }
        }
        Debug.Log("What is i: " + i);
        buttons[i-1].transform.GetComponent<Toggle>().isOn = true;
    }
  
    public void startLevel(int levelNumber )
    {
        // The static value serves scripts in the next scene, and "SelectedLevel" is what
        // GameplayController.Start reads.
        PlayerPositionManager.currentLevel = levelNumber;
        PlayerPrefs.SetInt("SelectedLevel", levelNumber);
        Debug.Log("Start Level/ PlayerPositionManager.currentLevel: " + levelNumber);
    }
    public void GoBtnClick() {
        // When FreeMode is 1, the level panel is skipped and the loading scene opens straight
        // away.
        if (PlayerPrefs.GetInt("FreeMode") == 1)
        {
            Application.LoadLevel("loading");
        }
        else
         {
         LevelSelection.SetActive(true);
         SelectionPanel.SetActive(false);
         }
    }

    public void LevelGoBtnClick()
    {
        Application.LoadLevel("loading");
    }
    public void startGameNow() {

        Application.LoadLevel("loading");
    }
    public void backToMain()
    {

        Application.LoadLevel("MainMenu");
    }
}
