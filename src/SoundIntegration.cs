/*
 * Plays sound clips chosen by enum through AudioSources on given transforms. Each clip is loaded
 * from Resources under "SOUNDS/" plus the enum name on first use and cached in SoundClip, keyed by
 * the enum's int value. Static helpers reach the scene instance through GetInstance to use its
 * cache and to run coroutines for delayed play, delayed stop and volume restore. Stopping a sound
 * schedules a coroutine that clears the clip's cache entry, so the next play reloads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoundIntegration : MonoBehaviour 
{
	public bool soundON = false;
	public bool musicON = false;
	private static SoundIntegration _instance;
	public Hashtable SoundClip = new Hashtable();
	public static float myVolume = 1.0f;
	
	
	public static SoundIntegration GetInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType(typeof(SoundIntegration)) as SoundIntegration;
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	void Start()
	{
		// The stored flags are inverted: 0, which is also returned when no key exists, means on,
		// so a fresh install starts with both enabled. setSoundMode(false) writes 1.
		soundON = PlayerPrefs.GetInt("soundON") == 0 ? true : false;
		musicON = PlayerPrefs.GetInt("musicON") == 0 ? true : false;
	}
	public void setSoundMode(bool soundMode)
	{
		soundON = soundMode;
		PlayerPrefs.SetInt("soundON", soundON ? 0 : 1);
	}
	
	public void setMusicMode(bool musicMode)
	{
		musicON = musicMode;
		PlayerPrefs.SetInt("musicON", musicON ? 0 : 1);
	}
	
	
	
	//load all audio clip when required
	public static AudioClip getClip(SOUND_CLIP clipIndex)
	{
		// Example: BUTTON_CLICK_SOUND is cached at key 2 and loaded from
		// "SOUNDS/BUTTON_CLICK_SOUND". A failed load leaves the entry null and is retried on the
		// next call.
		if (GetInstance.SoundClip[(int)clipIndex] == null)
			GetInstance.SoundClip[(int)clipIndex] = Resources.Load ("SOUNDS/"+ clipIndex) as AudioClip;
		
		return GetInstance.SoundClip[(int)clipIndex] as AudioClip;
	}
	
	public static void playSound(SOUND_CLIP clipIndex, Transform soundObject, bool loop = false)
	{
		if (soundObject == null)
            return;

        // The music flag blocks only the two background clips, and the sound flag blocks
        // everything else. So PUNJABI plays with music off as long as sound is on.
        if (!GameManager.GetInstance.musicStatus)
        {
            if (clipIndex == SOUND_CLIP.MENU_BG_SOUND || clipIndex == SOUND_CLIP.INGAME_BG_SOUND)
                return;
        }

        if (!GameManager.GetInstance.soundStatus)
        {
            if (!(clipIndex == SOUND_CLIP.MENU_BG_SOUND || clipIndex == SOUND_CLIP.INGAME_BG_SOUND))
                return;
        }

        AudioSource sSource = null;
		// An AudioSource is added when missing, so callers may pass any transform.
		if (soundObject.GetComponent<AudioSource>() == null)
		{
			soundObject.gameObject.AddComponent<AudioSource>();
			sSource = soundObject.GetComponent<AudioSource>();
            sSource.loop = loop;
        }

		else
		{
			sSource = soundObject.GetComponent<AudioSource>();
			sSource.loop = loop;
		}
		
		sSource.enabled = true;
		
		if (GetInstance.SoundClip[(int)clipIndex] == null)
			GetInstance.SoundClip[(int)clipIndex] = Resources.Load ("SOUNDS/"+ clipIndex) as AudioClip;
        
		if (sSource == null || !sSource.enabled || GetInstance.SoundClip[(int)clipIndex] == null)
			return;
		
		// A non-looping clip is stopped and restarted. A looping request on a source that is
		// already playing changes nothing and keeps the current clip.
		if (!sSource.loop)
			sSource.GetComponent<AudioSource>().Stop();
		if (!sSource.GetComponent<AudioSource>().isPlaying)
		{
			sSource.clip = GetInstance.SoundClip[(int)clipIndex] as AudioClip;
			// The menu music ignores AudioListener pause and volume, so it stays audible through
			// PauseSound.
			if(clipIndex == SOUND_CLIP.MENU_BG_SOUND) {
				sSource.GetComponent<AudioSource>().ignoreListenerPause = true;
				sSource.GetComponent<AudioSource>().ignoreListenerVolume = true;
			}
			// Looping clips keep the source's current volume, which PlayBackgroundSound sets after
			// this call; non-looping clips take the shared myVolume.
			if (!loop) {
				sSource.GetComponent<AudioSource>().volume = myVolume;
			}
			sSource.GetComponent<AudioSource>().Play();
		}
	}
	
	public static void playSoundOneShot(SOUND_CLIP clipIndex, Transform soundObject)
	{
		// Uses the soundON flag loaded from PlayerPrefs, not GameManager's soundStatus that
		// playSound checks.
		if(!GetInstance.soundON)
			return;
		if (soundObject.GetComponent<AudioSource>() == null)
		{
			soundObject.gameObject.AddComponent<AudioSource>();
		}
		
		if (GetInstance.SoundClip[(int)clipIndex] == null)
			GetInstance.SoundClip[(int)clipIndex] = Resources.Load("SOUNDS/"+clipIndex) as AudioClip;
		
		if (!GetInstance.soundON || GetInstance.SoundClip[(int)clipIndex] == null)
			return;
        
		soundObject.GetComponent<AudioSource>().PlayOneShot(GetInstance.SoundClip[(int)clipIndex] as AudioClip);
	}
	
	public void setAudioSourceVolume(Transform audioSrc,float Volume,float sec)
	{
		StartCoroutine(setAudioSourceVolume_(audioSrc,Volume,sec));
	}
	IEnumerator setAudioSourceVolume_(Transform audioSrc,float Volume,float sec)
	{
		if(audioSrc != null)
			audioSrc.GetComponent<AudioSource>().volume = 0;
		yield return new WaitForSeconds(sec);
		if(audioSrc != null)
			audioSrc.GetComponent<AudioSource>().volume = Volume;
		
	}
	
	public static void PlaySoundAfter(SOUND_CLIP clipIndex, Transform soundObject, float sec, bool loop = false)
	{
		// Unlike playSound, this returns without adding an AudioSource, so the delayed play
		// happens only on objects that already have one.
		if (soundObject.GetComponent<AudioSource>() == null)
		{
			return;
		}
		GetInstance.startSound (clipIndex,soundObject,sec, loop);
	}
	public void startSound(SOUND_CLIP clipIndex, Transform soundObject, float sec , bool loop)
	{
		StartCoroutine(startSound(clipIndex,sec,soundObject ,loop));
	}
	IEnumerator startSound(SOUND_CLIP clipIndex,float sec,Transform audioSrc, bool loop = false)
	{
		yield return new WaitForSeconds(sec);
		playSound(clipIndex,audioSrc, loop);
	}
	
	
	
	
	
	public static void StopSound(SOUND_CLIP clipIndex, Transform soundObject)
	{
		if (soundObject.GetComponent<AudioSource>() == null)
		{
			return;
		}   
		soundObject.GetComponent<AudioSource>().Stop();   
		
		GetInstance.Remove(clipIndex, 0f,soundObject.GetComponent<AudioSource>());
	}
	
	
	public static void StopSoundAfter(SOUND_CLIP clipIndex, Transform soundObject, float sec)
	{
		if (soundObject.GetComponent<AudioSource>() == null)
		{
			return;
		}     
		GetInstance.Remove(clipIndex, sec,soundObject.GetComponent<AudioSource>());
	}
	void Remove(SOUND_CLIP clipIndex, float sec,AudioSource audioSrc)
	{
		StartCoroutine(RemoveSoundFile(clipIndex,sec,audioSrc));
	}
	IEnumerator RemoveSoundFile(SOUND_CLIP clipIndex,float sec, AudioSource audioSrc)
	{
		yield return new WaitForSeconds(sec);
		// The clip is unloaded only if the source is idle when the delay ends, but the cache entry
		// is cleared either way.
		if(audioSrc != null && !audioSrc.isPlaying)
		{
			audioSrc.Stop();
			Resources.UnloadAsset(audioSrc.clip);     
			audioSrc.clip = null;           
		}
		SoundClip[(int)clipIndex] = null;
		
		
	}
	
	public static void setVolume(float Volume)
	{
		AudioListener.volume = Volume;
	}
	
	
	public void PauseSound() 
	{
		AudioListener.pause = true;
		setVolume(0);
	}
	public void ResumeSound()
	{
		AudioListener.pause = false;
		setVolume(1);
	}
}

public enum SOUND_CLIP
{
	MENU_BG_SOUND,
	INGAME_BG_SOUND,
	BUTTON_CLICK_SOUND,
	PUNJABI
}
