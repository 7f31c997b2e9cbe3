using UnityEngine;
using UnityEngine.UI;

public class MoveCharacter : MonoBehaviour
{
    //Empty game object for Destination position
    public Transform DestinationPosition;

    //Character Nav mesh agent
    private NavMeshAgent Agent;

    //Character Animator
    private Animator Controller;

    //AI agent Speed
    public float AgentSpeed;

    //Character Pickup controller script
    public PassengerPickHandler MoveController;

    // Destination controller script 
    public DestinationHandler destHandler;

    //If got destination position = true
    public bool reachedAtDestination;

    //Train game object
    public GameObject ParentTrain;

    //Passenger empty object and passenger game object
    public GameObject ParentPassenger;
    public GameObject Passenger;

    //AI Agent Speed
    public float speed;
    public GameplayController gpController;

    //current level no
    public int LevelNo;
    public bool isPassengerPick, isPassengerDrop;

    private void Awake()
    {
        gpController = FindObjectOfType<GameplayController>();
    }

    private void Start()
    {
        LevelNo = PlayerPrefs.GetInt("SelectedLevel");

        //Find PickUpController object script
        MoveController = FindObjectOfType<PassengerPickHandler>();

        //Find Destination object script 
        destHandler = FindObjectOfType<DestinationHandler>();

        //find animator controller from passenger object
        Controller = Passenger.GetComponent<Animator>();

        //find Nav mesh agent controller from passenger object
        Agent = Passenger.GetComponent<NavMeshAgent>();

        Passenger.GetComponent<NavMeshAgent>().enabled = false;

        // setting speed to agent speed
        AgentSpeed = speed;
        // A passenger starts in pickup mode; isPassengerDrop stays false until another script sets
        // it.
        isPassengerPick = true;
    }

    /// <summary>
    /// Each frame re-targets the agent while it is enabled, then checks arrival; the agent starts
    /// disabled, so nothing moves until another script enables it.
    /// </summary>
    private void Update()
    {
        if (Agent.isActiveAndEnabled)
        {
            Controller.SetFloat("Speed", AgentSpeed);

            Agent.destination = DestinationPosition.position;
        }

        //Check for passenger reached at destination position 
        if (Agent.hasPath && Agent.remainingDistance <= Agent.stoppingDistance)
        {
            reachedAtDestination = true;

            // Speed reaches the Animator only while the agent is enabled, so the zero set here is
            // what PassengerHandler reads back from "Speed".
            AgentSpeed = 0;

            PassengerHandler();
        }
    }
    /// <summary>
    //Passenger function 
    /// </summary>

    public void PassengerHandler()
    {
        //Check for passenger reached at destination  and speed
        if (reachedAtDestination && Controller.GetFloat("Speed") <= 0)
        {
            // Sit is set on this object's Animator, which may differ from the Passenger's Animator
            // used for "Speed".
            if (isPassengerPick)
            {
                // Passenger object rotation same as next passenger position 
                Agent.transform.rotation = DestinationPosition.rotation;

                //Play sitting animation
                GetComponent<Animator>().SetBool("Sit", true);
            }
            //Check for passenger parent and its  Pick/Drop bool
            if (Passenger.transform.parent == ParentTrain.transform && isPassengerDrop)
            {
                //set Passenger object parent to passenger empty
                Passenger.transform.SetParent(ParentPassenger.transform);

                //destination controller close function called
                destHandler.DoorClose();

                // Each flag is cleared after its one reparent and door close, so repeated arrival
                // frames cannot close the door again.
                isPassengerDrop = false;
            }
            else if (Passenger.transform.parent == ParentPassenger.transform && isPassengerPick)
            {
                //set Passenger object parent to Train
                Passenger.transform.SetParent(ParentTrain.transform);
                //Pick up controller close function called 
                MoveController.DoorClose();

                isPassengerPick = false;
            }
            // Arrival is re-detected by Update on every frame the agent keeps a path within
            // stopping distance.
            reachedAtDestination = false;
        }
    }
}
