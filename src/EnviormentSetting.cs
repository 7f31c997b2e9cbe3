/*
 * Applies the stored sound choice at start. A SocailManager.SOUND of 0 mutes the global
 * AudioListener volume, 1 sets it to full, and any other value leaves it as it is.
 */
using UnityEngine;

public class EnviormentSetting : MonoBehaviour
{

    public GameObject CanvasMain;
    public SoundController soundController;
    // Use this for initialization
    void Start()
    {
        SoundSettings();
    }

    void SoundSettings()
    {
        if (SocailManager.SOUND == 0)
        {
            SoundOff();
        }
        else if (SocailManager.SOUND == 1)
        {
            SoundOn();
        }
    }
    public void SoundOff()
    {
        AudioListener.volume = 0;
    }
    public void SoundOn()
    {
        AudioListener.volume = 1;
    }
}
