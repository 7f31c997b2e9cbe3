/*
 * Blocks the track: when a train-tagged object collides, spawns an explosion at the first contact
 * point and plays the explosion sound, then completes the level if the destination handler is
 * already Done, or otherwise reports a crash and stops the train.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class RailBlock : MonoBehaviour
{

    public GameObject explosionPrefab;
    public DestinationHandler destHandler;

    public GameplayController gpController;
	// Use this for initialization
	void Start ()
	{
	    gpController = FindObjectOfType<GameplayController>();
	}

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("train"))
        {
            Instantiate(explosionPrefab, other.contacts[0].point, Quaternion.identity);
            gpController.soundController.Explosion.Play();
            if (destHandler.Done)
            {
                destHandler.GameComplete();
            }
            else
            {
                GameManager.instance.Crashed();
                    
                other.gameObject.GetComponent<Rigidbody>().velocity= Vector3.zero;
            }
           
         
        }
    }
}
