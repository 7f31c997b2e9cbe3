/*
 * Handles the train's arrival at this station trigger. When an object tagged "train" stays inside
 * while the engine is moving at 10 units per second or less, it freezes the train's physics, snaps
 * the engine and cabins to preset poses and shows a blackout. After 0.8 seconds it lifts the
 * blackout, turns on the station camera and close-door button, and turns off the main controls.
 * Opening the doors starts the passenger drop two seconds later. Closing them pays 700 coins once,
 * and when every character is under destinationParent it closes the doors and reports level
 * completion three seconds later.
 */
using UnityEngine;

public class DestinationHandler : MonoBehaviour
{

    public Rigidbody StopEngine, engine;

    public GameplayController gpController;

    public GameObject[] BusOutPositions;

    public GameObject[] characters;

    public bool Done;

    public GameObject TrainPos, MyCam;

    public GameObject destinationParent;
    public bool isDoorClosed;

    public GameObject[] TrainCabins;
    public GameObject Engine;
    public UnityEngine.UI.Slider slider;
    public GameObject EnginePos;
    public GameObject[] cabinsPos;

    //coinsStuff
    public GameObject CoinsController, coin1, coin2;
    public bool AnimCheck;

    void Awake()
    {
        gpController = FindObjectOfType<GameplayController>();
        // Writes this object's position into Movement's static destination field, where any code
        // using that field can read it.
        Movement.destination = transform.position;
        gameObject.GetComponent<MeshRenderer>().enabled = true;

        // The coins and their animators stay off until MAinControlsOff and SetCoinsAnim switch
        // them on.
        CoinsController.SetActive(false);

        coin1.GetComponent<Animator>().enabled = false;
        coin2.GetComponent<Animator>().enabled = false;

        CloseDoorBtn.SetActive(false);
    }

    public void DeactiveTrainCabinsPhysics()
    {
        // A kinematic cabin is no longer moved by physics, so the pose that SetTrainInitalPos
        // gives it holds.
        for ( int i = 0; i < TrainCabins.Length; i++)
        {
            TrainCabins[i].GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void OnTriggerStay(Collider col)
    {
        // Once Done is set, every later stay is ignored, so the arrival sequence runs at most
        // once.
        if (Done == true)
            return;
        if (col.gameObject.CompareTag("train"))
        {
            // Arrival counts only at low speed. A magnitude of 8 passes and 12 does not, and the
            // check repeats on each physics step while the train stays inside.
            if (engine.velocity.magnitude <= 10.0f)
            {
                Done = true;
                Debug.Log(engine.velocity.magnitude);
                // StopEngine is frozen before the repositioning below, so physics cannot push it
                // off its new pose.
                StopEngine.isKinematic = true;

                DeactiveTrainCabinsPhysics();
                slider.value = 0.0f;
                SetTrainInitalPos();

                gameObject.GetComponent<MeshRenderer>().enabled = false;
                // The controller's TrainEngine is placed at TrainPos, separately from the Engine
                // that SetTrainInitalPos moves.
                gpController.TrainEngine.transform.position = TrainPos.transform.position;
                gpController.TrainEngine.transform.rotation = TrainPos.transform.rotation;

                gpController.BlackOut.SetActive(true);
                // Invoked by name, so renaming BlackOutController breaks this delayed call.
                Invoke("BlackOutController", 0.8f);
            }
        }
    }
    public void SetTrainInitalPos()
    {
        Engine.transform.position = EnginePos.transform.position;
        Engine.transform.rotation = EnginePos.transform.rotation;

        // Cabins and cabinsPos are paired by index, so cabinsPos needs at least as many entries as
        // TrainCabins.
        for ( int i =0; i < TrainCabins.Length;i++)
        {
            TrainCabins[i].transform.position = cabinsPos[i].transform.position;
            TrainCabins[i].transform.rotation = cabinsPos[i].transform.rotation;
        }
    }
    public void BlackOutController()
    {
        // Each door's Animator is switched off as the blackout ends.
        for (int i = 0; i < Doors.Length; i++)
        {
            Doors[i].gameObject.GetComponent<Animator>().enabled = false;
        }
        gpController.BlackOut.SetActive(false);
        CloseDoorBtn.SetActive(true);
        MyCam.SetActive(true);
        MAinControlsOff();
    }
    public GameObject CloseDoorBtn;
    public Animator[] Doors;
    public void DoorOpen()
    {
        for ( int i =0; i< Doors.Length; i++)
        {
            // Both bools are set on each door so open is true and close is false together.
            // DropPassenger follows two seconds later.
            Doors[i].SetBool("DoorOpen", true);
            Doors[i].SetBool("DoorClose", false);
        }
        Invoke("DropPassenger", 2.0f);
    }
    public void MAinControlsOff()
    {
        CoinsController.SetActive(true);
        gpController.MainCam.SetActive(false);
        gpController.TrainControls.SetActive(false);
        gpController.InnerCamDB.SetActive(false);
    }
    public void DropPassenger()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].GetComponent<Animator>().SetBool("Sit", false);
            characters[i].GetComponent<NavMeshAgent>().enabled = true;

            // Integer Random.Range excludes its upper bound, so each character gets an entry from
            // 0 to 9 of BusOutPositions. Several characters can get the same target.
            characters[i].GetComponent<MoveCharacter>().DestinationPosition = BusOutPositions[Random.Range(0, 10)].transform;
            characters[i].GetComponent<NavMeshAgent>().destination = characters[i].GetComponent<MoveCharacter>().DestinationPosition.position;
            // The agent speed is taken from the character's own speed field.
            characters[i].GetComponent<MoveCharacter>().AgentSpeed = characters[i].GetComponent<MoveCharacter>().speed;

        }
        // Marks a coin reward as owed; DoorClose pays it and clears the flag.
        AnimCheck = true;
    }
    public void SetCoinsAnim()
    {
       // A missing key reads as 0. The total is read, raised by 700 and written back, so a stored
       // 1200 becomes 1900.
       int coinsNum = PlayerPrefs.GetInt("TotalCoins");
       coinsNum =  coinsNum + 700;
    PlayerPrefs.SetInt("TotalCoins", coinsNum);

        Debug.Log("Now total coins are " + coinsNum);
        coin1.SetActive(true);
        coin2.SetActive(true);
        coin1.GetComponent<Animator>().enabled = true;
        coin2.GetComponent<Animator>().enabled = true;
    }
    public void DoorClose()
    {
        // The reward is paid on the first DoorClose after DropPassenger, even when the doors stay
        // open. Clearing AnimCheck stops a second payment on repeated presses.
        if (AnimCheck == true)
        {

            SetCoinsAnim();
            AnimCheck = false;
        }

        // Counts the characters already parented under destinationParent. With 5 of 6 there, the
        // doors stay open and the button can be pressed again. An empty characters array gives 0
        // == 0, so the doors close at once.
        int Count = 0;
        for (int i = 0; i < characters.Length; i++)
        {
           if (characters[i].transform.parent == destinationParent.transform)
            {
              Count++;
            }
        }
        if ( Count == characters.Length)
        {
            Debug.Log("Close door value: " + Count);
            for (int i = 0; i < Doors.Length; i++)
            {
                Doors[i].SetBool("DoorClose", true);
                Doors[i].SetBool("DoorOpen", false);
            }
            isDoorClosed = true;
            Debug.Log("door is closed.");
            // Invoked by name after three seconds.
            Invoke("blackOutHandler", 3.0f);
        } 
    }
     
    public void blackOutHandler()
    {
        // Within this class, only DoorClose sets isDoorClosed to true.
        if (isDoorClosed == true)
        {
            GameComplete();
            Debug.Log("level complete");
            
        }       
    }
    public void GameComplete()
    {
        gpController.LevelComplete();
    }
    void OnTriggerExit(Collider col)
    {
        // After arrival, leaving the trigger is ignored; otherwise it only logs the message.
        if (Done == true)
            return;
        if(col.gameObject.CompareTag("train"))
        {
            Done = false;
            Debug.Log("Game Over");
        }
    }         
}
