/*
 * Sets Animator bool parameters to move a passenger through walk, turn, board, sit and drop
 * phases; each method sets only the flags it names, so the other flags keep their earlier values.
 */
using UnityEngine;
using DG.Tweening;

public class Passenger : MonoBehaviour {

    /// <summary>
    /// Sets both Walking and Walk; DOTurn clears only Walk, so Walking stays true through the turn.
    /// </summary>
    public void DOWalk()
    {
        gameObject.GetComponent<Animator>().SetBool("Walking", true);
        gameObject.GetComponent<Animator>().SetBool("Walk", true);
        gameObject.GetComponent<Animator>().SetBool("Turn", false);
        gameObject.GetComponent<Animator>().SetBool("Board", false);

    }
    public void DOTurn()
    {
        gameObject.GetComponent<Animator>().SetBool("Walk", false);
        gameObject.GetComponent<Animator>().SetBool("Turn", true);
        gameObject.GetComponent<Animator>().SetBool("Board", false);
    }
    public void DOBoard()
    {
        gameObject.GetComponent<Animator>().SetBool("Walking", false);
        gameObject.GetComponent<Animator>().SetBool("Walk", false);
        gameObject.GetComponent<Animator>().SetBool("Board", true);
        gameObject.GetComponent<Animator>().SetBool("Walking", false);
    }  
    public void DOSit()
    {
        gameObject.GetComponent<Animator>().SetBool("Board", false);
        gameObject.GetComponent<Animator>().SetBool("Sit", true);
    }
    /// <summary>
    /// Root motion is turned on so the drop animation moves the transform; DODropToWalk turns it
    /// off again.
    /// </summary>
    public void DODrop()
    {
       
            gameObject.GetComponent<Animator>().SetBool("Drop", true);
            gameObject.GetComponent<Animator>().applyRootMotion = true;
        
     
    }
    public void DODropToWalk()
    {
        gameObject.GetComponent<Animator>().SetBool("DTOW", true);
        gameObject.GetComponent<Animator>().SetBool("Drop", false);
        gameObject.GetComponent<Animator>().applyRootMotion = false;

    }


}
