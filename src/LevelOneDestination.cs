/*
 * Completes level one when the train rests in this trigger: the first frame a train-tagged
 * collider is inside at engine speed 10 or less sets Done and schedules
 * GameplayController.LevelComplete five seconds later.
 */
using UnityEngine;

public class LevelOneDestination : MonoBehaviour {
    public GameplayController gpC;
    public Rigidbody engine;
    public GameObject xpUI;
    public TrafficCar trafficCar;

    bool xpRewarded;

    public bool Done =false;
    void Awake(){
        gpC = Object.FindObjectOfType<GameplayController>();
    }
	
    void OnTriggerStay(Collider other){
        if(Done){
            return;
        }

        if(other.CompareTag("train")){
            if(engine.velocity.magnitude <= 10){
                Done = true;
                Debug.Log("velocity is " + engine.velocity.magnitude );
                Invoke("GameComplete", 5f);
            }

        }
    }

    /// <summary>
    /// Once Done, leaving the trigger returns early and the scheduled completion still runs; before
    /// that, exit only logs.
    /// </summary>
    void OnTriggerExit(Collider col){
        if(Done){
            return;
        }

        if(col.gameObject.CompareTag("train")){
            Done = false;
            Debug.Log("Game Over");
        }

        
    }
    public void GameComplete(){
            gpC.LevelComplete();
            Debug.Log("level one is complete.");
    }

    // Update is called once per frame
    void Update () {		
	}
}
