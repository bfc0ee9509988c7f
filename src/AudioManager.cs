/*
 * Plays music by putting a clip on the music source and starting it, and plays one-shot sounds on
 * whichever source the AudioType picks. Both sources must be set before any call, as ExampleScene
 * does.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum AudioType
    {
        Music,
        FX
    }

    public static AudioManager instance;

    public AudioSource musicAudioSource;
    public AudioSource fxAudioSource;

    void Awake()
    {
        instance = this;
    }

    public void PlayMusic(AudioClip clip)
    {
        musicAudioSource.clip = clip;
        musicAudioSource.Play();
    }

    public void StopMusic()
    {
        musicAudioSource.Stop();
    }

    public void PlayOneShot(AudioClip clip, float volume, AudioType type)
    {
        (type == AudioType.Music ? musicAudioSource : fxAudioSource).PlayOneShot(clip, volume);
    }
}
