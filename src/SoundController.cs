using UnityEngine;

/// <summary>
/// The game's sound sources: the button click and the crash explosion.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource BtnAudioSource;
    public AudioSource Explosion;

    /// <summary>
    /// Sent by name from the menu buttons.
    /// </summary>
    void ButtonClick()
    {
        BtnAudioSource.Play();
    }
}
