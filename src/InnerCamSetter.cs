/*
 * Tells the scene's GameManager to switch to the inner camera whenever any collider enters this
 * trigger.
 */
using UnityEngine;

public class InnerCamSetter : MonoBehaviour {
    public GameManager mGameManager;
    // Use this for initialization
    void Start () {
        mGameManager = Object.FindObjectOfType<GameManager>();
	}

    private void OnTriggerEnter(Collider col) {
        mGameManager.innerCamNow();
    }
}
