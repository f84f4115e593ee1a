/*
 * Drives one gameplay level. At Awake it becomes the shared Insatnce and loads tutorial progress;
 * Start then either plays the opening cut scene or goes straight to OnLevelStart, which activates
 * one vehicle set from LevelAssets and destroys the rest. During play, CheckBusPosition triggers
 * OnWatchAdpannal, which offers a rewarded ad or ends the run through GameOver, while
 * LevelComplite records a win. Both outcomes move GameStates to GAMEDECISION, and each checks that
 * state first so a result is never recorded twice.
 */
using System.Collections;
using System.Collections.Generic;
using CARCONTROLLERENGINE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameContol : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so scripts that read it in their own Start, such as GearController and
    /// CheckBusPosition, find it already set.
    /// </summary>
    public static GameContol Insatnce;
    public float damageConstant = 100f;
    public float MaxSpeed = 10;
    /// <summary>
    /// Set on the first ad offer and not cleared in this class, so the watch-ad panel appears at
    /// most once per level instance.
    /// </summary>
    private bool oncetimeshow = false;
    public GameObject[] CoinGroups;
    public Material nightSkyBox;
    public GameObject cutScenePrefab, cutScene1Prefab;
    public GameObject levelCompleteAssets, ArrowSignLevelCOmplite;
    public GameObject watchAdPannal;
    public GameObject debugObject;
    public Image Helthbar, SpedometerAncher;
    public GameObject WatchadsButtons;
    public int totalTime;
    private int goalTime;
    public bool backMove;
    public ParticleSystem SmokePartical;
    public GameObject[] LevelAssets;
    public int tutorialCount;
    public GameObject TutorialPannal;
    public float VehicalSpeedValue = 0f;
    /// <summary>
    /// Guards OnWatchAdpannal against repeated calls; GameOver clears it.
    /// </summary>
    public bool watchadcallonce;
    public string namaste_england_movie_game = "namaste england movie game";
    public string ship_simulator_game = "ship simulator game";
    public string shipsimulatorgame = "shipsimulatorgame";
    public string simulatorgame = "simulatorgame";
    public string shipsimulator = "shipsimulator";
    public string googleplay = "googleplay";
    public string google_play = "google play";
    public string android = "android";
    public string google_play_games = "google play games";
    public string truck_simulator = "truck simulator";
    public string truck_simulator_games = "truck simulator games";
    public string namaste_england = "namaste england";
    public string bus_simulator_games = "bus simulator games";
    public string boat_simulator = "boat simulator";
    public string boat_simulator_games = "boat simulator games";
    public string boatsimulator = "boatsimulator";

    #region MONOBEHAVIOUR_METHODS
    void Awake () {
        Input.multiTouchEnabled = true;
        GameStates.SetCurrentStateTo (GAME_STATE.INGAME);
        Insatnce = this;

        // Tutorial progress persists across sessions; GearController advances it from 3 to 5 as
        // the player shifts gears.
        tutorialCount = PlayerPrefs.GetInt("tutorialCount", 0);
    }
	// Use this for initialization
	void Start () {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (GameManager.GetInstance.isBonusLevel)
        {
            cutScenePrefab = null;
            Destroy(cutScenePrefab);

            cutScene1Prefab = null;
            Destroy(cutScene1Prefab);
            OnLevelStart();
        }
        else
        {



            // A missing key reads as 0, and onCutSceneEnd raises it to 1 and then 2. As a result,
            // level 1 shows the opening cut scene on its first two plays and skips it afterwards.
            if (PlayerPrefs.GetInt("isShowCutScene") <= 1)
            {

                if (GameManager.GetInstance.selectedLevelNo == 1)
                {
                    GameObject g1 = (GameObject)Instantiate (cutScenePrefab, Vector3.zero, Quaternion.identity);

                    // The level is set up only when the cut scene calls back into onCutSceneEnd.
                    g1.GetComponent<CutSceneManager>().startScene (onCutSceneEnd);
                }
                else
                {
                    cutScenePrefab = null;
                    Destroy(cutScenePrefab);

                    // cutScene1Prefab is kept only above level 4, which matches LevelComplite
                    // playing the end cut scene from level 5 on.
                    if (GameManager.GetInstance.selectedLevelNo <= 4)
                    {
                        cutScene1Prefab = null;
                        Destroy(cutScene1Prefab);
                    }
                    OnLevelStart();
                }

            }
            else
            {
                cutScenePrefab = null;
                Destroy(cutScenePrefab);

                if (GameManager.GetInstance.selectedLevelNo <= 4)
                {
                    cutScene1Prefab = null;
                    Destroy(cutScene1Prefab);
                }
                OnLevelStart();
            }


        }

        PlayBackgroundSound.GetInstance.PlayStorySound();
        GameManager.GetInstance.updateCoins (0);
        StartCoroutine(releasesomeresources());
    }

    /// <summary>
    /// Runs the cleanup three seconds after Start rather than immediately.
    /// </summary>
    IEnumerator releasesomeresources()
    {
        yield return new WaitForSeconds(3f);

        GameManager.GetInstance.cleanUnusedResources();
    }

    public void onCutSceneEnd () {
        OnLevelStart();
        if (PlayerPrefs.GetInt("isShowCutScene") == 1)
        {
            PlayerPrefs.SetInt("isShowCutScene", 2);
        }
        else
        {
            PlayerPrefs.SetInt("isShowCutScene", 1);
        }
        PlayerPrefs.Save();
    }

    public void SelectedLevelOn () {
        //enables the IngameMenu at Gameplay time
        transform.Find ("IngameMenu").gameObject.SetActive (true);
        levelCompleteAssets.SetActive (true);
        // findLevelObjectBeingPlayed
        if (GameManager.GetInstance.isBonusLevel)
        {

            // Index 3 is the bonus set; 0 serves level 1, 1 serves level 3, and 2 serves every
            // other level. The unused sets are destroyed, not hidden.
            LevelAssets[3].SetActive(true);
            // The smoke particle is looked up under the chosen set, so every set must contain this
            // child path.
            SmokePartical = LevelAssets[3].transform.Find("Vehicle/Particles/ParticleBurnoutSmoke").gameObject.GetComponent<ParticleSystem>();

            Destroy(LevelAssets[0]);
            Destroy(LevelAssets[1]);
            Destroy(LevelAssets[2]);
        }
        else
        {


            if (GameManager.GetInstance.selectedLevelNo == 1)
            {
                LevelAssets[0].SetActive(true);
                SmokePartical = LevelAssets[0].transform.Find("Vehicle/Particles/ParticleBurnoutSmoke").gameObject.GetComponent<ParticleSystem>();

                Destroy(LevelAssets[1]);
                Destroy(LevelAssets[2]);
                Destroy(LevelAssets[3]);

                // Any saved progress up to 4 restarts the tutorial from 0; once GearController
                // stores 5, the tutorial is not shown again.
                if (tutorialCount <= 4)
                {
                    tutorialCount = 0;
                    PlayerPrefs.SetInt("tutorialCount", tutorialCount);
                    TutorialPannal.SetActive(true);
                }

            }

            else if (GameManager.GetInstance.selectedLevelNo == 3)
            {
                LevelAssets[1].SetActive (true);
                
                SmokePartical = LevelAssets[1].transform.Find("Vehicle/Particles/ParticleBurnoutSmoke").gameObject.GetComponent<ParticleSystem>();
                Destroy(LevelAssets[0]);
                Destroy(LevelAssets[2]);
                Destroy(LevelAssets[3]);
                // Only level 3 swaps in the night skybox.
                RenderSettings.skybox = nightSkyBox;
            }
            else
            {
                LevelAssets[2].SetActive(true);
                SmokePartical = LevelAssets[2].transform.Find("Vehicle/Particles/ParticleBurnoutSmoke").gameObject.GetComponent<ParticleSystem>();
                Destroy(LevelAssets[0]);
                Destroy(LevelAssets[1]);
                Destroy(LevelAssets[3]);

            }
        }

        GameManager.GetInstance.cleanUnusedResources();
    }

    public void CheckBusDamage()
    {
        var emission = SmokePartical.emission;
        // Above 0.9 health there is no smoke, above 0.75 the rate is 30, above 0.5 it is 50, and
        // above 0.25 it is 100. At 0.25 or below no branch runs, so the last rate stays; for
        // example, it stays at 100 after health falls from 0.3 to 0.2.
        if (Helthbar.fillAmount > .9f)
        {
            emission.rateOverTime = 0;
        }
        else if (Helthbar.fillAmount > .75f)
        {
            emission.rateOverTime = 30;
        }
        else if (Helthbar.fillAmount > .5f)
            emission.rateOverTime = 50;
        else if (Helthbar.fillAmount > .25f)
            emission.rateOverTime = 100;
    }

    public void OnLevelStart () {
        SelectedLevelOn();
    }

    #endregion

    public void Update()
    {
        // Turns the needle clockwise by the speed value in degrees; for example, a speed of 60
        // gives a z angle of -60.
        SpedometerAncher.rectTransform.eulerAngles = new Vector3(0, 0, -VehicalSpeedValue);
    }
    #region PRIVATE_METHODS----------------------------------------------------------------------
    public float GetCurrentTime()
    {
       
        return goalTime;
    }

    public void GameOver () {
        watchadcallonce = false;
        // Only the first decision of a run is recorded.
        if (GameStates.currentState != GAME_STATE.GAMEDECISION) {
            GameManager.GetInstance.setGameWin (false);
            GameStates.SetCurrentStateTo (GAME_STATE.GAMEDECISION);
        }
    }

    public void OnWatchAdpannal()
    {
        if (!watchadcallonce)
        {
            watchadcallonce = true;
            // If no IronSourceIntegration instance exists, nothing further happens, though the
            // call is still marked as made.
            if (IronSourceIntegration.SharedInstance)
            {
                // The panel is offered only while a video is available and none has been offered
                // yet; otherwise it is hidden and the run ends.
                if (IronSourceIntegration.SharedInstance.isVideoAvailable() && !oncetimeshow)
                {
                    oncetimeshow = true;
                    watchAdPannal.SetActive(true);

                    return;
                }
                else
                {
                    watchAdPannal.SetActive(false);
                    GameOver();
                }

            }
        }
    }

    public void watchAdComplete()
    {
        // The vehicle is reset and play continues without a change of game state.
        CarInputController.Instane.target.ResetVehicle();
        watchAdPannal.SetActive(false);
    }

    public void watchadFailed()
    {
        watchAdPannal.SetActive(false);
        GameOver();
    }

    public void LevelComplite () {
        // Skipped once a win or loss is already decided.
        if (GameStates.currentState != GAME_STATE.GAMEDECISION) {
            if (GameManager.GetInstance.selectedLevelNo >= 5)
            {
                // From level 5 on, the end cut scene plays, and its callback later loads the main
                // menu.
                winCutScene();
            }
                GameManager.GetInstance.setGameWin (true);
                GameStates.SetCurrentStateTo (GAME_STATE.GAMEDECISION);
            
            GameManager.GetInstance.nextLevelUnlocked ();
            CancelInvoke ("UpdateTime");
        }
    }

    public void winCutScene()
    {
        transform.Find("IngameMenu").gameObject.SetActive (false);
        // Relies on Start having kept cutScene1Prefab, which happens only for levels above 4
        // outside bonus play.
        GameObject g2 = (GameObject)Instantiate(cutScene1Prefab, Vector3.zero, Quaternion.identity);

        g2.GetComponent<EndCutSceneManager>().startScene(gotoMainMenu);
    }

    void gotoMainMenu()
    {
        GameManager.GetInstance.loadLevel("MainMenu");
    }

    #endregion
}
