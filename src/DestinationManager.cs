using UnityEngine;
using System.Collections;

public class DestinationManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one stored.
	/// </summary>
	public static DestinationManager Instance { get; set; }

	public Rigidbody StopEngine;	// Is used to stop train after destination achieve. By making isKinematic true.
	public Rigidbody engine;        //Is used to get velocity of train to check if it is under 10 or not
	private GameManager mGameManager;
	public GameObject destinationPassengers;        //These passengers are hidden when the level starts
	private bool Done;

	void Awake ()
	{
		Instance = this;
		mGameManager = FindObjectOfType<GameManager> ();
		// The marker is visible from the start and is hidden once the level completes.
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
        destinationPassengers.SetActive(false);
    }

    public bool IsLevelComplete
    {
        get { return Done; }
    }

    /// <summary>
    /// The level completes on the first physics step that the train is inside while moving at 10 or
    /// less. At 12 it keeps waiting; at 9.5 it stops. Done then blocks any further checks.
    /// </summary>
    void OnTriggerStay (Collider col)       // IF train enters in destination collider
    {
        if (Done)
            return;
        
        if (col.gameObject.CompareTag ("train"))        
        {
            if (engine.velocity.magnitude <= 10)        // If velocity becomes under 10
            {
                Done = true;                            // Destination is Complete

                Debug.Log ("Destination is Working");

                Debug.Log (engine.velocity.magnitude);

                // StopEngine may be a different body from engine, the one whose speed is checked.
                StopEngine.isKinematic = true;          // Stop the train
                
                gameObject.GetComponent<MeshRenderer> ().enabled = false;

                StartCoroutine (EndLevel());
                // LevelComplete runs after 0.1 seconds, while the one-second fade is still
                // running.
                Invoke ("LevelComplete", 0.1f);
            }

        }
    }

    /// <summary>
    /// This fades to black over one second, swaps to the station scene and camera while hidden,
    /// then fades back in.
    /// </summary>
    IEnumerator EndLevel()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1f, 1f);

        yield return new WaitForSeconds(1f);

		GameManager.instance.TogglePrePostStationAnimationScene(true);

		GameManager.instance.ToggleGamePlayUI(false);

		GameManager.instance.PassengerDropCamNow();
		GameManager.instance.changeCamra();
        iTween.CameraFadeTo(0f, 1f);
    }
    void OnTriggerExit (Collider col)
    {
        if (Done)
            return;
        
        if (col.gameObject.CompareTag ("train"))
        {
            // A train that passes through without stopping leaves Done false, so re-entering can
            // still complete the level.
            Done = false;           // If train didn't stop and passed the destination
            Debug.Log("Game Over");
        }
    }

    public void LevelComplete ()
    {
        mGameManager.levelComplete ();
    }
}
