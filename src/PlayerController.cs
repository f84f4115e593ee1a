/*
 * Tracks the player's progress through numbered checkpoint triggers and ends the level. The name
 * of each Speed_Up or Speed_Down trigger is read as its number. Progress moves only when that
 * number is exactly one past the last one counted, so checkpoints must be passed in order.
 * Reaching 8 shows a direction arrow, reaching 9 starts the barrier animation, and a levelcomplite
 * trigger ends the level and pauses physics half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerController : MonoBehaviour {

	public Transform speedBreakersParent;
    public static PlayerController instance;
    public int currentIndex;
    public int PreviousIndex;
    public GameObject LevelCompliteBarrier;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Level 1 treats checkpoint 3 as already passed, so 4 is the first one that counts; other
        // levels expect 0 first.
        if (GameManager.GetInstance.selectedLevelNo == 1)
        {
            PreviousIndex = 3;
            currentIndex = 3;
            LevelCompliteBarrier.GetComponent<Animator>().enabled = false;
        }else {
            PreviousIndex = -1;
            currentIndex = 0;
            LevelCompliteBarrier.GetComponent<Animator>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider col){
        #region achievments
        // The PlayerPrefs key makes each achievement unlock only once for the saved data on a
        // device.
        if (col.gameObject.name.Contains("halfdistance") && !PlayerPrefs.HasKey("alreadyachieved"))
        {
            PlayerPrefs.SetInt("alreadyachieved", 1);
            GooglePlayIntegration.SharedInstance.UnlockAchievement("ACHIEVEMENT_ID_HALF_DISTANCE", 100);
        }
        #endregion
        if (col.CompareTag("Speed_Up") || col.CompareTag("Speed_Down"))
        {
            // int.Parse needs an object name that is only digits and throws otherwise.
            currentIndex = int.Parse(col.gameObject.name);
            getNextIndex();
        }
        if (col.CompareTag("levelcomplite")) {
            #region achievments
            if (!PlayerPrefs.HasKey("alreadyachieved1"))
            {
                PlayerPrefs.SetInt("alreadyachieved1", 1);
                GooglePlayIntegration.SharedInstance.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_COMPLETE", 100);
            }
            #endregion
            GameContol.Insatnce.LevelComplite();
            StartCoroutine("StopAllPhysics");
        }
    }

    IEnumerator StopAllPhysics(){
        yield return new WaitForSeconds(0.5f);
        CARCONTROLLERENGINE.RigidbodyPause.Instance.pause = true;
        StopCoroutine("StopAllPhysics");
    }

    public void getNextIndex() {
        // With PreviousIndex 3, entering 4 sets it to 4, while entering 6 or re-entering 3 leaves
        // it at 3.
        if (currentIndex == (PreviousIndex + 1))
        {
            PreviousIndex = currentIndex;
        }
        // Both indexes being equal means the checkpoint was just counted, so re-entering 8 or 9 in
        // that state triggers its action again.
        if (currentIndex == 8 && PreviousIndex == 8) {
            GameContol.Insatnce.ArrowSignLevelCOmplite.SetActive(true);
        }
        if (currentIndex == 9 && PreviousIndex == 9)
        {
            LevelCompliteBarrier.GetComponent<Animator>().enabled = true;
        }
    }
}
