/*
 * Runs the intro scene for the level held in the static currentLevel. Start shows a hand hint on
 * first login, switches that level's LevelObjects on and off, sets the objective text and moves
 * playerHolder to the level's spawn point. For level 0, Update waits for the driver animation to
 * finish or be skipped, then reverses items[0] behind a blackout and records the first login 7 s
 * later. ButtonClick2 reverses items[1] in the same way. The objective panel appears 2 s after
 * each of these steps.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerPositionManager : MonoBehaviour
{
    public GameObject hands;
    public Animator buttomAnimation;
    public GameObject cart1;
    public GameObject cart2;
    public GameObject cart3;
    public GameObject cart4;
    Animator anim;
    Animator anim2;
    public GameObject taptoContinueBtn;
    public GameObject taptoContinueBtn2;
    public GameObject Driver;
    public GameObject OilFillingCamera;
    public GameObject Characters;
    public GameObject[] playerPositions;
    public GameObject[] levelItems;
    public LevelObjects[] items;
    public GameObject playerHolder;
    /// <summary>
    /// The value is static, so it survives scene loads. LevelLockManager writes it, and it starts
    /// at 0.
    /// </summary>
    public static int currentLevel = 0;
    public Text ObjectiveText;
    public GameObject Objective;
    public GameObject BgObjective;
    public GameObject blackOut;
    int num = 0;
    bool itemsActive = false;

    void Awake()
    {

    }

    void Start()
    {
        anim = Driver.GetComponent<Animator>();
        anim2 = OilFillingCamera.GetComponent<Animator>();
        // A missing key reads as 0, so the hint appears until GestureOff stores 1.
        if (PlayerPrefs.GetInt("1stLogin") == 0)
        {
            hands.SetActive(true);
        }
        showHideLevelItems(currentLevel);
        LevelItemsActivate(currentLevel);
        ObjectiveTexts(currentLevel);
        // Unity's null check skips positioning in scenes without a holder.
        if (playerHolder)
        {
            setPlayerPosition(currentLevel);
        }
    }

    /// <summary>
    /// For the matching index, activeObjects are switched on and inactiveObjects off. An index past
    /// the end of items changes nothing. Only levels 2 and above queue the objective here, because
    /// levels 0 and 1 show it after their reveal steps.
    /// </summary>
    void LevelItemsActivate(int num)
    {
        Debug.Log("Call" + num);
        for (int i = 0; i < items.Length; i++)
        {
            Debug.Log(i);
            if (i == num)
            {
                for (int j = 0; j < items[i].activeObjects.Length; j++)
                {
                    items[i].activeObjects[j].SetActive(true);
                }
                for (int j = 0; j < items[i].inactiveObjects.Length; j++)
                {
                    Debug.Log(items[i].inactiveObjects[j].name);
                    items[i].inactiveObjects[j].SetActive(false);
                }
                if (num >= 2)
                {
                    Invoke("ShowObjective", 2);
                }
            }
        }
    }



    void Update()
    {
        int j = 0;
        Debug.Log(j);
        // Only level 0 has the driver intro. The itemsActive flag keeps the block below from
        // running again.
        if (currentLevel == 0)
        {
            // Runs once, when the driver animation reaches "Finished" or ButtonClick has disabled
            // it; itemsActive keeps it from running again while the animation stays in "Finished".
            if (!itemsActive && (anim.GetCurrentAnimatorStateInfo(0).IsName("Finished") || !anim.enabled))
            {
                itemsActive = true;

                Debug.Log("Finished");
                // GestureOff stores the first-login flag even when the hint was not shown.
                Invoke("GestureOff", 7f);
                blackOut.SetActive(true);
                Invoke("ActiveObjects", 0.5f);
                // The driver Animator is re-enabled here after ButtonClick disabled it to skip the
                // intro.
                anim.enabled = true;
            }
        }
    }
    /// <summary>
    /// Reverses what LevelItemsActivate did for items[0]: objects hidden at Start appear and those
    /// shown at Start are hidden, while the blackout covers the swap.
    /// </summary>
    public void ActiveObjects()
    {
        int i = 0;
        
        blackOut.SetActive(false);
        for (int j = 0; j < items[i].inactiveObjects.Length; j++)
        {
            Debug.Log(items[i].inactiveObjects[j].name);
            items[i].inactiveObjects[j].SetActive(true);
        }
        for (int j = 0; j < items[i].activeObjects.Length; j++)
        {
            Debug.Log(items[i].activeObjects[j].name);
            items[i].activeObjects[j].SetActive(false);
        }
        Invoke("ShowObjective", 2);
    }
    public void ButtonClick()
    {
        Debug.Log("Buton click ...........................");

        // Update treats a disabled driver Animator the same as a finished one, so this skips the
        // rest of the intro animation.
        anim.enabled = false;
    }
    public void GestureOff()
    {
        PlayerPrefs.SetInt("1stLogin",1);
        hands.SetActive(false);
    }

    public void ButtonClick2()
    {
        blackOut.SetActive(true);
        Invoke("Active2ndLevelObjects", 0.5f);
    }

    /// <summary>
    /// Performs the same reversal for items[1] and hides the second tap button.
    /// </summary>
    public void Active2ndLevelObjects()
    {
        blackOut.SetActive(false);
        int i = 1;
        Debug.Log(i);
        taptoContinueBtn2.SetActive(false);
        Invoke("ShowObjective", 2);
        for (int j = 0; j < items[i].inactiveObjects.Length; j++)
        {
            Debug.Log(items[i].inactiveObjects[j].name);
            items[i].inactiveObjects[j].SetActive(true);
        }
        for (int j = 0; j < items[i].activeObjects.Length; j++)
        {
            Debug.Log(items[i].activeObjects[j].name);
            items[i].activeObjects[j].SetActive(false);
        }
    }
    void showHideLevelItems(int num)
    {
    }
    /// <summary>
    /// Copies the spawn point's position and rotation to the holder and deactivates every other
    /// spawn marker. For level 1 with three markers, for example, the holder moves to marker 1, and
    /// markers 0 and 2 are hidden.
    /// </summary>
    void setPlayerPosition(int num)
    {
        for (int i = 0; i < playerPositions.Length; i++)
        {
            if (i == num)
            {
                playerHolder.transform.position = playerPositions[i].transform.position;
                playerHolder.transform.rotation = playerPositions[i].transform.rotation;
            }
            else
            {
                playerPositions[i].SetActive(false);
            }
        }
    }

    void ObjectiveTexts(int num)
    {
        // Every index above 0 gets the same oil-tanker objective.
        switch (num)
        {
            case 0:
                ObjectiveText.text = "your Driver is ready to go. Now take engine to the Oil Tank Station";
                break;

            case 1:
                ObjectiveText.text = "Take oil tanker train to the nearest station";
                break;

            case 2:
                ObjectiveText.text = "Take oil tanker train to the nearest station";
                break;

            default:
                ObjectiveText.text = "Take oil tanker train to the nearest station";
                break;
        }
    }
    public void ShowObjective()
    {
        if (Objective)
        {
            Objective.SetActive(true);
        }
    }
    public void HideO()
    {
        // Only the background is hidden, and Objective stays active.
        BgObjective.SetActive(false);
    }

}
