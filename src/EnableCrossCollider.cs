/*
 * Turns EnableCollider off one second after start, then turns it back on when an object tagged
 * "train" enters this trigger.
 */
using UnityEngine;

public class EnableCrossCollider : MonoBehaviour
{

    public GameObject EnableCollider;
    void Start()
    {
        Invoke("initCollider",1); 
    }
    void initCollider()
    {
        EnableCollider.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
       if (other.CompareTag("train"))
        {
            Debug.Log("train collision");
            if(!EnableCollider.activeSelf)
            EnableCollider.SetActive(true);
            
        }
    }

}
