/*
 * When a collider tagged train enters, shows the crash image, then after one second hides it and
 * reports level failure.
 */
using UnityEngine;

public class TrainCrash : MonoBehaviour {
	public GameObject CrashImage;
	public Rigidbody TrainEngine;
	
	private GameManager  mGameManager;
	// Use this for initialization
	void Start () {
		mGameManager = FindObjectOfType<GameManager>();
	
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("train"))
		{

			CrashImage.SetActive(true);
		    Invoke("GameFailedDueToCrash",1);
		}
	}

	public void GameFailedDueToCrash()
	{
		CrashImage.SetActive(false);
		GameManager.instance.levelFailed();
	}
}
