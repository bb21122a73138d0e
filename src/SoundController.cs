using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class SoundController : YaSingleMono<SoundController>
{
    public AudioSource audioSource;
    public AudioClip rightClip;     //the right item is found
    public AudioClip winClip;       //the level is won

    protected override void Awake()
    {
        base.Awake();
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }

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
