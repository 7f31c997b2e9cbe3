/*
 * Toggles a help panel: the help button shows the text and exit button, exit restores the help
 * button, and Start closes the panel through ExitBtnclick after four seconds.
 */
using UnityEngine;

public class HelpTutorial : MonoBehaviour
{
    public GameObject HelpBtn, ExitBtn,HelpText;

    // Use this for initialization
    void Start()
    {
        Invoke("ExitBtnclick", 4f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void HelpBtnClick()
    {
        HelpText.SetActive(true);
        ExitBtn.SetActive(true);
        HelpBtn.SetActive(false);
    }
    public void ExitBtnclick()
    {
        HelpBtn.SetActive(true);
        HelpText.SetActive(false);
        ExitBtn.SetActive(false);
    }
  }
