/*
 * Plays the game's sound effects through assigned AudioSource fields, one public method per
 * effect. Each named Play method returns silently when GameData.isSound is false.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;

    public AudioSource bounceAudio;
    public AudioSource brickHitAudio;
    public AudioSource buttonAudio;
    public AudioSource coinAudio;
    public AudioSource gameOverAudio;
    public AudioSource laserAudio;
    public AudioSource plusOneAudio;

    void Awake()
    {
        // The instance that awakes last becomes the static one other code calls.
        instance = this;
    }

    /// <summary>
    /// Plays without checking the sound setting; only the named methods below check it.
    /// </summary>
    public void PlayAudioSource(AudioSource audioSource)
    {
        audioSource.Play();
    }

    public void PlayBounceAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(bounceAudio);
    }

    public void PlayBrickHitAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(brickHitAudio);
    }

    public void PlayButtonAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(buttonAudio);
    }

    public void PlayCoinAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(coinAudio);
    }

    public void PlayGameOverAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(gameOverAudio);
    }

    public void PlayLaserAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(laserAudio);
    }

    public void PlayPlusOneAudio()
    {
        if (!GameData.isSound) return;
        PlayAudioSource(plusOneAudio);
    }
}
