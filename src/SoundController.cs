using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class SoundController : YaSingleMono<SoundController>
{
    public AudioSource audioSource;
    public AudioClip rightClip;     //the right item is found
    public AudioClip winClip;       //the level is won

    public void PlayRightSound()
    {
        audioSource.PlayOneShot(rightClip);
    }

    public void PlayWinSound()
    {
        audioSource.PlayOneShot(winClip);
    }

    public void SoundStop()
    {
        audioSource.Stop();
    }
}
