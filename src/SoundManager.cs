/*
 * Plays the game's sound through two audio sources, one for looping background music and one for
 * short effects, picking clips by name from the lists it holds. One instance survives scene loads,
 * and any later one is destroyed in Awake. A name that matches no clip logs an error and plays
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource backgroundMusicAudioSource = null;
    public AudioSource uiAndOtherAudioSource = null;

    public List<AudioClip> soundEffects = new List<AudioClip>();
    public AudioClip menuTrack = null;
    public List<AudioClip> inGameTracks = new List<AudioClip>();

    static SoundManager instance = null;
    public static SoundManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            //don't want another instance of SoundManager if it already exists, destroy this game object
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    #region Sound effects
    public void PlaySoundEffect(string soundEffectName, bool stopBackgroundMusic = false, int priority = 0)
    {
        if (stopBackgroundMusic)
        {
            backgroundMusicAudioSource.Stop();
        }

        AudioClip soundEffect = FindClip(soundEffects, soundEffectName);

        if (soundEffect != null)
        {
            // Effects share one source, so a new effect replaces whichever effect is still
            // playing.
            uiAndOtherAudioSource.priority = priority;
            uiAndOtherAudioSource.clip = soundEffect;
            uiAndOtherAudioSource.Play();
        }
    }
    #endregion

    #region Background music
    public void PlayBackgroundMusic(string trackName)
    {
        // The menu track is checked before the in-game list, so menuTrack must not be null.
        AudioClip track = menuTrack.name == trackName ? menuTrack : FindClip(inGameTracks, trackName);

        if (track != null)
        {
            backgroundMusicAudioSource.clip = track;
            backgroundMusicAudioSource.loop = true;
            backgroundMusicAudioSource.Play();
        }
    }

    public string GetRandomBackgroundTrack()
    {
        // The int version of Random.Range excludes its upper bound, so with three tracks the index
        // is 0, 1 or 2.
        return inGameTracks[Random.Range(0, inGameTracks.Count)].name;
    }

    public bool ShouldPlayNewBackgroundTrack()
    {
        // This is false only while an in-game track is playing; after the menu track, or once the
        // music has stopped, a new track should be started.
        return !(backgroundMusicAudioSource.isPlaying && inGameTracks.Contains(backgroundMusicAudioSource.clip));
    }
    #endregion

    #region Audio sources
    public AudioSource GetBackgroundMusicAudioSource()
    {
        return backgroundMusicAudioSource;
    }

    public AudioSource GetUIAndOtherAudioSource()
    {
        return uiAndOtherAudioSource;
    }
    #endregion

    private AudioClip FindClip(List<AudioClip> clips, string clipName)
    {
        // If several clips share a name, the first one in the list wins.
        AudioClip clip = clips.Find(c => c.name == clipName);

        if (clip == null)
        {
            Debug.LogError("NO CLIP NAMED " + clipName);
        }

        return clip;
    }
}
