/*
 * Runs the boarding scene at the pickup station. Start switches off the main camera, train
 * controls and inner camera, shows this handler's camera and disables the door Animators.
 * GameplayController.OpenDoor enables those Animators and calls DoorOpen, which opens the doors
 * and starts the passengers' agents four seconds later. DoorClose closes the doors only once every
 * passenger is parented to its train, then a blackout leads into AllSetToGo, which stops the
 * passengers and hands control back to the train.
 */
using UnityEngine;

public class PassengerPickHandler : MonoBehaviour
{
    public Animator[] Door;
    public GameObject[] busInPositions;
    public GameObject[] Characters;
    /// <summary>
    /// Set when the doors close and cleared in blackOutHandler, so the blackout sequence runs once
    /// per closing.
    /// </summary>
    public bool isDoorClosed = false;
    public GameplayController gpController;

    public GameObject MyCamera;
    public GameObject DoorBtn;
    private void Awake()
    {
        // The lookup happens in Awake so that gpController is ready before Start calls
        // EnableOrDisableObjects.
        if (!gpController)
        {
            gpController = FindObjectOfType<GameplayController>();
        }
    }
    void EnableOrDisableObjects(bool value)
    {
        gpController.MainCam.SetActive(value);
        gpController.TrainControls.SetActive(value);
        gpController.InnerCamDB.SetActive(value);
    }
    void Start()
    {
        EnableOrDisableObjects(false);
        MyCamera.SetActive(true);
        for(int i = 0; i < Door.Length; i++)
        {
            Door[i].gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    public void DoorOpen()
    {
        for(int i = 0; i < Door.Length; i++)
        {
            Door[i].SetBool("DoorOpen", true);
            Door[i].SetBool("DoorClose", false);
        }
        // The 4 s delay lets the opening animation play before the passengers start walking.
        Invoke("MoveCharacters", 4);
    }

    public void DoorClose()
    {
        // Counts the passengers whose parent is their ParentTrain's transform. With five
        // passengers and four aboard, for example, nothing happens, and DoorClose has to be called
        // again later.
        int Count=0;
        for(int i=0; i < Characters.Length; i++)
        {
            if (Characters[i].transform.parent == Characters[i].GetComponent<MoveCharacter>().ParentTrain.transform)
            {
                Count++;
            }
        }
        if (Characters.Length == Count)
        {
            for (int i = 0; i < Door.Length; i++)
            {
                Door[i].SetBool("DoorClose", true);
                Door[i].SetBool("DoorOpen", false);
            }
            isDoorClosed = true;
            Invoke("blackOutHandler", 3f);
        }
    }

    public void blackOutHandler()
    {
        if (isDoorClosed)
        {
            gpController.BlackOut.SetActive(true);
            // The 0.8 s under the blackout covers the switch back from this camera to the gameplay
            // camera and controls.
            Invoke("AllSetToGo",0.8f);
            isDoorClosed = false;
        }
    }

    public void AllSetToGo()
    {
        StopCharacters();
        gpController.BlackOut.SetActive(false);
        EnableOrDisableObjects(true);
        MyCamera.SetActive(false);
    }

    public void StopCharacters()
    {
        for (int i = 0; i < Characters.Length; i++)
        {
            // Each agent is disabled so passengers stop moving once aboard, and each is marked
            // with isPassengerDrop.
            Characters[i].GetComponent<NavMeshAgent>().enabled = false;
            Characters[i].GetComponent<MoveCharacter>().isPassengerDrop = true;
        }
    }
    public void MoveCharacters()
    {
        for(int i = 0; i < Characters.Length; i++)
        {
            Characters[i].GetComponent<NavMeshAgent>().enabled = true;
        }
    }


}
