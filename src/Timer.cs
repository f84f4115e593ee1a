/*
 * Counts down a per-level time limit once per second on a child Text and reports a loss at zero.
 * SharedInstance finds the Timer in the scene lazily. BoatInGameController stops the countdown
 * when the game is decided.
 */
using UnityEngine;
using UnityEngine.UI;
using GameBrain.InGame;

public class Timer : MonoBehaviour {

    static Timer _instance = null;

    public static Timer SharedInstance {
		get
		{
            if (_instance == null)
			{
                _instance = FindObjectOfType(typeof(Timer)) as Timer;
			}
			return _instance;
		}
	}

	Text TimerText;
	public int totalTime;
	int goalTime;

	// Use this for initialization
	void Start () {
        
        // The limits are in seconds: 400, 480, 600 and 720 for levels 1 to 4, and 840 for any
        // other level.
        if (GameManager.GetInstance.selectedLevelNo == 1)
        {
            this.totalTime = 400;
        }
        else if (GameManager.GetInstance.selectedLevelNo == 2){
            this.totalTime = 480;
        }
        else if (GameManager.GetInstance.selectedLevelNo == 3){
            this.totalTime = 600;
        }
        else if (GameManager.GetInstance.selectedLevelNo == 4){
            this.totalTime = 720;
        }
        else{
            this.totalTime = 840;
        }
		TimerText = transform.GetComponentInChildren<Text>();
		OnLevelStart();
	}
	
    public void OnLevelStart()
	{
        this.goalTime = this.totalTime;
		// The first tick runs right away, so the display starts one second below the limit. For
		// example, 480 shows 07:59.
		InvokeRepeating("UpdateTime", 0.0f,1.0f);
	}

	public void stopTimer()
	{
		CancelInvoke();
	}

	void UpdateTime () {
        this.goalTime -= 1;
		// Whole minutes and remaining seconds. For example, 479 gives 7 and 59.
		var m = this.goalTime/60;
		var s = this.goalTime%60;
        this.TimerText.text = string.Format("{0:00}:{1:00}", m, s);
        // True when goalTime reaches 0, which shows 00:00. The repeat is then cancelled and a loss
        // is reported.
        if (m <= 0 && s <= 0)
		{
			CancelInvoke();
            BoatInGameController.GetInstance.SetResult(false);
		}
	}

	public float GetCurrentTime()
	{
		// Returns the seconds left.
		return goalTime;
	}

}
