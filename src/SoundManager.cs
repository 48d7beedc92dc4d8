/*
 * Plays background music and sound effects from one clip array, honoring a sound on/off setting
 * kept in PlayerPrefs. The last clip is the looping background track on its own AudioSource.
 * Effects share a second source created on first use, so starting an effect replaces any effect
 * still playing. Other scripts reach it through the static current field, set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] AudioFiles;
	private AudioSource BackGroundMusic;

    public static SoundManager current;

    private AudioSource audioSource;


    void Start()
    {
        current = this;
    }

    // Use this for initialization
    void Awake()
    {
        current = this;
		// The last clip in AudioFiles is kept for background music, so the array must hold at
		// least one clip.
		BackGroundMusic = AddAudioBack(AudioFiles[AudioFiles.Length-1]);
		PlayBackgroundMusic ();
    }

    private AudioSource AddAudioBack(AudioClip audioClip)
    {
		
		AudioSource backmusic = this.gameObject.AddComponent<AudioSource>();
		backmusic.playOnAwake = true;
		backmusic.clip = audioClip;
		backmusic.loop = true;
		return backmusic;
    }
    private AudioSource AddAudio(AudioClip audioClip)
    {
        if (this.audioSource)
        {
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;
        }
        else
        {
            audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;

        }
        return audioSource;
    }

    IEnumerator RemoveAudioSource(AudioSource source)
    {
        while (source.isPlaying)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        Destroy(source);
    }

	public void PlayBackgroundMusic()
	{
		// The volume is set to 0.2 both when unmuting a running track and when starting it.
		if (isSound && BackGroundMusic)
		{
			if (BackGroundMusic.isPlaying) {
				BackGroundMusic.mute = false;
				BackGroundMusic.volume = 0.2f;
			}
			else {
				BackGroundMusic.Play ();
				BackGroundMusic.volume = 0.2f;
			}
		}
	}
	public void StopSound()
	{
		if(BackGroundMusic){
			BackGroundMusic.mute = true;
		}
	}
	public void Play(int index, float vol = 1, float pitch = 1, bool loop = false)
    {
        if (isSound)
        {
            AudioSource soundSource = AddAudio(AudioFiles[index]);
			soundSource.loop = loop;
            soundSource.volume = vol;
            soundSource.pitch = pitch;
            soundSource.Play();
        }
    }
    public bool isSound
    {
        get
        {
            // A missing key reads as 1, so sound stays on until it is turned off.
            if (PlayerPrefs.GetInt("sound", 1) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        set
        {
            PlayerPrefs.SetInt("sound", value ? 1 : 0);
            // Turning sound off mutes every AudioSource on this object, music and effects alike.
            SetAllAudioSources(!value);
        }
    }
    public void SetAllAudioSources(bool mute)
    {
        AudioSource[] audios = this.GetComponents<AudioSource>();
        foreach (AudioSource a in audios)
        {
            a.mute = mute;
        }
    }
}
