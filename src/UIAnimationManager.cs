/*
 * Exposes one scene instance through GetInstance, which finds it with FindObjectOfType on first
 * access and caches it in _instance; the setter replaces the cached reference.
 */
using UnityEngine;
using DG.Tweening;

public class UIAnimationManager : MonoBehaviour {
	private static UIAnimationManager _instance = null;
	public GameObject audioOneShotButton;
    GameObject currentObject;

    public static UIAnimationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType(typeof(UIAnimationManager)) as UIAnimationManager;
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public void playMoveAudio()
    {
    }
	
	

	
    public void Itween(string currentState)
    {
    }
}
