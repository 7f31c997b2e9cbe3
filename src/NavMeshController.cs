/*
 * Makes a NavMeshAgent chase myPlayer whenever the player is closer than 12 units, and feeds the
 * agent's speed to the Animator's "Speed" parameter so movement and animation stay in step.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class NavMeshController : MonoBehaviour {
    public GameObject myPlayer;
    public NavMeshAgent Agent;
    Transform Target;
    PlayerHandler pHandler;
    // Use this for initialization
    void Start () {
        Target = myPlayer.transform ;
        pHandler = FindObjectOfType<PlayerHandler>();
        // Any agent assigned in the Inspector is replaced by this object's own NavMeshAgent.
        Agent = GetComponent<NavMeshAgent>();
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "MyPlayer")
        {
            Debug.Log("player is in collision with enemy");
        }
    }
    // Update is called once per frame
    void Update()
    {
        GetComponent<Animator>().SetFloat("Speed", Agent.velocity.magnitude);
        float distance = Vector3.Distance(Target.position, transform.position);
        // Out of range, no new destination is set, and the agent keeps following its last path
        // until it reaches that point.
        if (distance < 12)
        {
                Agent.SetDestination(Target.position);
        }


    }
}
