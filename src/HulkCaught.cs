/*
 * Fails the level half a second after an object tagged MyPlayer enters this object's trigger, by
 * calling LevelFailed on the GameplayController found in Start. StartHitting sets the animator's
 * "isHit" flag.
 */
using UnityEngine;

public class HulkCaught : MonoBehaviour
{
    public GameplayController GPController;
    public Animator Anim;
    public Transform target;
    public float speed;
    public GameObject myPlayer;
    // Use this for initialization
    void Start()
    {
        GPController = FindObjectOfType<GameplayController>();
    }

    void OnTriggerEnter(Collider _collider)
    {
        if (_collider.gameObject.CompareTag("MyPlayer"))
        {
            Debug.Log("Level Failed");
            // Each entry queues its own delayed call, so entering twice within the delay reports
            // the failure twice.
            Invoke("levelFailed", 0.5f);
        }
    }
    void StartHitting()
    {
        Anim.SetBool("isHit", true);
        Debug.Log("hitting");
    }
    void levelFailed()
    {
        GPController.LevelFailed();
        Debug.Log("Level is Failed");
    }
}
