/*
 * Switches the looping background track on this object between menu music and a per-level track.
 * It also sets the AudioSource volume: 1 for menu and story, 0.5 for in-game. Two flags record
 * which mode was last started, so a repeated request only restores the volume instead of
 * restarting the clip. Every play path runs only when GameManager's musicStatus is true.
 * GetInstance finds the scene instance on first use and caches it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PlayBackgroundSound : MonoBehaviour {
	
	
		
	/// <summary>
	/// Set by PlayBgSound and cleared by PlayStorySound and stopBgSound. It decides whether a call
	/// starts a new track or only resets the volume.
	/// </summary>
	private bool isMenuSoundPlaying;
	/// <summary>
	/// Set only by stopBgSound and cleared only by PlayBgSound. PlayStorySound leaves it alone, so
	/// after menu then story, stopBgSound still sees false and restarts the level track.
	/// </summary>
	private bool isInGameSoundPlaying;

    private static PlayBackgroundSound _instance = null;

    public static PlayBackgroundSound GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType(typeof(PlayBackgroundSound)) as PlayBackgroundSound;
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
	
	void Start()
	{
        PlayBgSound();
	}
	
	public void PlayBgSound()
	{
		if(GameManager.GetInstance.musicStatus)
		{
            // The first call, or any call after the flag was cleared, starts the menu loop; a
            // repeat call only sets the volume to 1. StopSound halts this object's AudioSource
            // whatever clip it holds, so the later play starts on an idle source.
            if (!isMenuSoundPlaying)
            {
                isMenuSoundPlaying = true;
                isInGameSoundPlaying = false;
                SoundIntegration.StopSound(SOUND_CLIP.INGAME_BG_SOUND, transform);
                SoundIntegration.playSound(SOUND_CLIP.MENU_BG_SOUND, transform, true);
                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().volume = 1f;
                }

            }
            else
            {
                resumeBGSound();
            }
		}
	}

    public void PlayStorySound()
    {
        if (GameManager.GetInstance.musicStatus)
        {
            // Acts only when the menu track was the last one started; otherwise it just resets the
            // volume to 1.
            if (isMenuSoundPlaying)
            {
                isMenuSoundPlaying = false;
                SoundIntegration.StopSound(SOUND_CLIP.MENU_BG_SOUND, transform);

                    // The level number picks the track: 1 and 4 use INGAME_BG_SOUND, 2 reuses
                    // MENU_BG_SOUND, and 3 and 5 use PUNJABI. Any other level starts nothing after
                    // the stop.
                    if (GameManager.GetInstance.selectedLevelNo == 1)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.INGAME_BG_SOUND, transform, true);
                    } else if (GameManager.GetInstance.selectedLevelNo == 2)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.MENU_BG_SOUND, transform, true);
                    } else if (GameManager.GetInstance.selectedLevelNo == 4)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.INGAME_BG_SOUND, transform, true);
                    }else if (GameManager.GetInstance.selectedLevelNo == 3)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.PUNJABI, transform, true);
                    }else if (GameManager.GetInstance.selectedLevelNo == 5) {
                        SoundIntegration.playSound (SOUND_CLIP.PUNJABI, transform, true);
                    }

                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().volume = 1f;
                }

            }
            else
            {
                resumeBGSound();
            }
        }
    }

    public void stopBgSound()
    {
        if (GameManager.GetInstance.musicStatus)
        {
            // Unless the in-game flag is already set, replaces the menu track with the same
            // per-level choice as PlayStorySound but at half volume. A repeat call only reapplies
            // 0.5.
            if (!isInGameSoundPlaying)
            {
                isMenuSoundPlaying = false;
                isInGameSoundPlaying = true;
                SoundIntegration.StopSound(SOUND_CLIP.MENU_BG_SOUND, transform);
              

                    if (GameManager.GetInstance.selectedLevelNo == 1)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.INGAME_BG_SOUND, transform, true);
                    }
                    else if (GameManager.GetInstance.selectedLevelNo == 2)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.MENU_BG_SOUND, transform, true);
                    }
                    else if (GameManager.GetInstance.selectedLevelNo == 4)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.INGAME_BG_SOUND, transform, true);
                    }else if (GameManager.GetInstance.selectedLevelNo == 3)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.PUNJABI, transform, true);
                    }else if (GameManager.GetInstance.selectedLevelNo == 5)
                    {
                        SoundIntegration.playSound(SOUND_CLIP.PUNJABI, transform, true);
                    }
                    if (GetComponent<AudioSource>())
                    {
                        GetComponent<AudioSource>().volume = 0.5f;
                    }

                }
                else
                {
                resumeInGameSound();
                }
        }
    }
		
		
	/// <summary>
	/// This method and the two resume methods below only change the volume, leaving the clip
	/// playing. They do nothing when this object has no AudioSource.
	/// </summary>
	public void muteBGSound()
    {
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().volume = 0f;
        }
    }
	
	
	public void resumeBGSound()
    {
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().volume = 1f;
        }
    }

    public void resumeInGameSound()
    {
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().volume = 0.5f;
        }
    }
	
}
