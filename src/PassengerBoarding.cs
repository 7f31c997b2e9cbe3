/*
 * On Start, tweens this object with DOTween to the world position startMoveDirection over
 * startMoveDuration seconds, then sets the Animator's Turn flag and logs.
 */
using UnityEngine;
using DG.Tweening;

public class PassengerBoarding : MonoBehaviour {
	public float startMoveDistance =6f;
    public float startMoveDuration = 5f;
    public Vector3 startMoveDirection;

    public float moveTowardsTrainDistance = 2f;
    public float moveTowardsTrainDuration = 2f;
    public Vector3 moveTowardsTrainDirction;

    // Use this for initialization
    void Start () {
		
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(gameObject.transform.DOMove(startMoveDirection, startMoveDuration).OnComplete(delegate ()
        {
            Debug.Log("Turning...");
            gameObject.GetComponent<Animator>().SetBool("Turn", true);
        })).OnComplete(delegate ()
         {
             // Runs when the whole sequence ends, after the tween's own callback.
             Debug.Log("Just completed the animation");
         });
    }
}
