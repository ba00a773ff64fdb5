/*
 * Plays level music and sound effects through two child AudioSources, picked out by GameObject
 * name on wake. One instance is kept in the static field, and later copies destroy their
 * GameObject. On start the opening clip plays on the music source. A coroutine then switches that
 * source to the loop clip from the same asset once it stops playing.
 */
using System.Collections;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [Header("Component References")]
    AudioSource musicAudioSource;
    AudioSource sfxAudioSource;
    [Header("Object References")]
    public LevelAudioDataSO laso;
    AudioClip currentMusicAudioClip;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            Destroy(gameObject);
        }
        
        AudioSource[] audioSources = GetComponentsInChildren<AudioSource>();

        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i].gameObject.name.Equals("MusicSource"))
            {
                musicAudioSource = audioSources[i];
            }

            else if (audioSources[i].gameObject.name.Equals("SFXSource"))
            {
                sfxAudioSource = audioSources[i];
            }
        }
    }
    void Start()
    {
        PlayLevelMusic();
    }

    void PlayLevelMusic()
    {
        PlayMusicClip(laso.loopStartMusic);
        StartCoroutine(WaitForSound(laso.loopStartMusic));
    }

    public IEnumerator WaitForSound(AudioClip Sound) //Wait until the sound has finished playing
    {
        // WaitUntil re-checks every frame, so a Play call on the music source before the intro
        // ends delays the switch.
        yield return new WaitUntil(() => !musicAudioSource.isPlaying);
        PlayMusicClip(laso.loopMusic);
    }

    public void PlayMusicClip(AudioClip musicClip)
    {
        currentMusicAudioClip = musicClip;
        musicAudioSource.clip = currentMusicAudioClip;
        musicAudioSource.Play();
    }

    public void PlaySFX(AudioClip sfxClip)
    {
        // PlayOneShot lets effects overlap without replacing the source's clip.
        sfxAudioSource.PlayOneShot(sfxClip);
    }

    public static AudioManager instance;
}
