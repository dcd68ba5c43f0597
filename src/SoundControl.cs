/*
 * Plays sound effects and background music by loading clips from the Sounds resource folder onto
 * AudioSource components added to this GameObject. Init must be called to publish Instance. Each
 * effect gets its own AudioSource, tracked in a list so Update can destroy it once it stops
 * playing. A single looping source, BG, holds the music and is destroyed when replaced. Playback
 * is skipped when the matching Player.main setting equals 1.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalteRen.Utility;

public class SoundControl : MonoBehaviour {


    public static SoundControl Instance;
	private AudioSource BG;
    private AudioSource needToDestroy;

    List<AudioSource> audioSources = new List<AudioSource>();

    public void Init()
    {
        Instance = this;
    }

    public void PlaySound(string s,float _pitch = 1)
    {
        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (args) =>
        {
            AudioClip clip = args[0] as AudioClip;
            // Each effect call adds a new component at half volume, so overlapping effects play at
            // once rather than cutting each other off.
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSources.Add(audioSource);
            audioSource.clip = clip;
            audioSource.volume = 0.5f;
            audioSource.pitch = _pitch;
            audioSource.Play();
        });
    }

    public void PlaySoundBG(string s, float _pitch = 1)
    {
        Debug.Log(Player.main.MusicOpen);
        if (Player.main.MusicOpen == 1)
        {
            return;
        }
        // The previous music source is destroyed before a new one is added, so only the latest
        // track keeps playing.
        if (BG != null)
        {
            StopBG();
        }
        ResourceManager.LoadRes(ResourceDefine.Sounds+s, (args) =>
        {
            AudioClip clip = args[0] as AudioClip;
            BG = this.gameObject.AddComponent<AudioSource>();
            BG.loop = true;
            BG.clip = clip;
            BG.pitch = _pitch;
            BG.Play();
        });
    }

    public void SetBGPitch(float _pitch = 0)
    {
        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        if (BG == null)
        {
            return;
        }

        BG.pitch = _pitch;
    }

    public void StopBG()
    {
        Destroy(BG);
    }

    /// <summary>
    /// Finished effect sources are dropped from the list and destroyed, so components do not pile
    /// up on the GameObject.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            needToDestroy = audioSources[i];
            if (!needToDestroy.isPlaying)
            {
                audioSources.Remove(needToDestroy);
                Destroy(needToDestroy);
            }
        }
    }
}
