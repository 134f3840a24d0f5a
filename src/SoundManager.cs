using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    AudioSource audioSource;

    void Awake()
    {
        this.audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    public void playSound(string clipName)
    {
        this.audioSource.PlayOneShot(new AudioClip { name = clipName });
    }
}
