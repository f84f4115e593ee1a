/*
 * Sets up the in-game scene for the selected level and routes the end of a game.
 * FollowCameraInGame adds its transform to CameraManagerInGame while it is enabled.
 * BoatInGameController is looked up lazily as a scene-wide instance. On Start it shows a one-time
 * tutorial, sets the ship, camera, sky and water for level 2 or 4, and enters the INGAME state.
 * Win and loss both pass through GameOver1, then stop the Timer. Loss also drives the rewarded-ad
 * panel, whose answer goes to GameHealthManager.
 */
using GameBrain.InGame;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Game/Camera Target")]
public class FollowCameraInGame : MonoBehaviour
{
    /// <summary>
    /// Called from OnEnable and OnDisable, so the transform is a camera target exactly while this
    /// component is enabled.
    /// </summary>
    public void Activate(bool val)
    {
        if (val)
        {
            CameraManagerInGame.AddTarget(this.transform);
        }
        else
        {
            CameraManagerInGame.RemoveTarget(this.transform);
        }
    }

    void OnEnable()
    {
        this.Activate(true);
    }
    void OnDisable()
    {
        this.Activate(false);
    }
}

public class BoatInGameController : MonoBehaviour
{
    /// <summary>
    /// Cached after the first lookup. If the scene has no controller, each access searches again
    /// and returns null.
    /// </summary>
    private static BoatInGameController _instance;

    public static BoatInGameController GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BoatInGameController)) as BoatInGameController;
            }
            return _instance;
        }
    }

    [System.Serializable]
    public class CamSetting
    {
        public GameObject Cam;
        public Transform camPosFor_boat;
        public Transform camPosFor_cruise;
    }

    [System.Serializable]
    public class WaterSetting
    {
        public GameObject water;
        public Color[] ForCruise = new Color[2];
        public Color[] ForBoat = new Color[2];
    }

    [System.Serializable]
    public class SkyboxSetting
    {
        public Material skyBoxForBoat;
        public Material skyBoxForCruise;
    }

    public GameObject watchAdPannal;
    public CamSetting camSetting;
    public WaterSetting waterSetting;
    /// <summary>
    /// Set the first time the ad panel is shown and never cleared here, so the panel is offered at
    /// most once per controller instance.
    /// </summary>
    bool oncetimeshow;
    public SkyboxSetting skySetting;
    public GameObject cruise, ship;
    /// <summary>
    /// Written only by SetResult and read by GameOver1 to pick the win or loss path.
    /// </summary>
    bool IsWin;

    public GameObject TutorialPannalForShip;
    public int tutorialCountForship;

    public static string namaste_england_movie_game = "#namaste #england #movie #game";
    public static string ship_simulator_game = "#ship #simulator #game";
    public static string shipsimulatorgame = "#shipsimulatorgame";
    public static string simulatorgame = "#simulatorgame";
    public static string shipsimulator = "#shipsimulator";
    public static string googleplay = "#googleplay";
    public static string google_play = "#google #play";
    public static string android = "#android";
    public static string google_play_games = "#google #play #games";
    public static string truck_simulator = "#truck #simulator";
    public static string truck_simulator_games = "#truck #simulator #games";
    public static string namaste_england = "#namaste #england";
    public static string bus_simulator_games = "#bus #simulator #games";
    public static string boat_simulator = "#boat #simulator";
    public static string boat_simulator_games = "#boat #simulator #games";
    public static string boatsimulator = "#boatsimulator";

    // Use this for initialization
    void Awake()
    {
        // Saved in PlayerPrefs, so the tutorial count survives between sessions.
        this.tutorialCountForship = PlayerPrefs.GetInt("tutorialCountForship", 0);
    }
    void Start()
    {
        // Keeps the device screen from dimming while the level runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (this.tutorialCountForship == 0 && GameManager.GetInstance.selectedLevelNo == 2)
        {
            this.TutorialPannalForShip.SetActive(true);
            // The pre-increment stores 1, so the panel never shows again on a later run, even
            // after a restart.
            PlayerPrefs.SetInt("tutorialCountForship", ++this.tutorialCountForship);
        }

        this.SetProperties();
        GameStates.SetCurrentStateTo(GAME_STATE.INGAME);
        PlayBackgroundSound.GetInstance.PlayStorySound();
        GameManager.GetInstance.updateCoins(0);
    }
    /// <summary>
    /// Each call adds 100 while the current value is at or below the cap, so the value can pass it
    /// once. For example, 2000 becomes 2100 on level 2 and then stays there. Levels other than 2
    /// and 4 are left unchanged.
    /// </summary>
    public void increaseMaxSpeedofBoat()
    {
        if (GameManager.GetInstance.selectedLevelNo == 2)
        {
            if (cruise.GetComponent<BoatManager>().mStats.maxMovementSpeed <= 2000)
            {
                cruise.GetComponent<BoatManager>().mStats.maxMovementSpeed = cruise.GetComponent<BoatManager>().mStats.maxMovementSpeed + 100;
            }
        }
        else if (GameManager.GetInstance.selectedLevelNo == 4)
        {
            if (ship.GetComponent<BoatManager>().mStats.maxMovementSpeed <= 2600)
            {
                ship.GetComponent<BoatManager>().mStats.maxMovementSpeed = ship.GetComponent<BoatManager>().mStats.maxMovementSpeed + 100;
            }
        }
    }
    /// <summary>
    /// Level 4 plays the boat, with the boat camera, sky and water, and level 2 the cruise with the
    /// cruise ones; the other ship is switched off. Any other level keeps the scene as authored.
    /// Index 0 of each colour array is the bottom colour and index 1 the top.
    /// </summary>
    void SetProperties()
    {
        if(GameManager.GetInstance.selectedLevelNo == 4)
        {
            this.cruise.SetActive(false);
            // Only level 4 points the boat camera's control at the ship. Level 2 keeps whatever
            // control the scene already set.
            this.camSetting.Cam.GetComponentInChildren<BoatCameraManager>().control = this.ship.GetComponent<BoatManager>();
            RenderSettings.skybox = this.skySetting.skyBoxForBoat;
            this.camSetting.Cam.transform.position = this.camSetting.camPosFor_boat.position;
            this.waterSetting.water.GetComponent<Renderer>().material.SetColor("_BottomColor", this.waterSetting.ForBoat[0]);
            this.waterSetting.water.GetComponent<Renderer>().material.SetColor("_TopColor", this.waterSetting.ForBoat[1]);
        }
        if (GameManager.GetInstance.selectedLevelNo == 2)
        {
            this.ship.SetActive(false);
            this.camSetting.Cam.transform.position = this.camSetting.camPosFor_cruise.position;
            RenderSettings.skybox = this.skySetting.skyBoxForCruise;
            this.waterSetting.water.GetComponent<Renderer>().material.SetColor("_BottomColor", this.waterSetting.ForCruise[0]);
            this.waterSetting.water.GetComponent<Renderer>().material.SetColor("_TopColor", this.waterSetting.ForCruise[1]);
        }
    }

    void SetWater()
    {
        if(GameManager.GetInstance.selectedLevelNo == 4)
        {
            
        }
        else if(GameManager.GetInstance.selectedLevelNo == 2)
        {

        }
    }
    public void SetResult(bool value)
    {
        // The flag must be set before GameOver1, which branches on it.
        this.IsWin = value;
        this.GameOver1();
    }
    public void GameOver()
    {
        // Reset on every loss, before the state check, so OnWatchAdpannal can act again after each
        // loss.
        this.watchadcallonce = false;
        // The GAMEDECISION guard makes only the first result count. A later win or loss call
        // changes nothing, apart from the reset above.
        if (GameStates.currentState != GAME_STATE.GAMEDECISION)
        {
            GameManager.GetInstance.setGameWin(false);
            GameStates.SetCurrentStateTo(GAME_STATE.GAMEDECISION);
        }
    }
    public void LevelComplite()
    {
        if (GameStates.currentState != GAME_STATE.GAMEDECISION)
        {
            GameManager.GetInstance.setGameWin(true);
            GameStates.SetCurrentStateTo(GAME_STATE.GAMEDECISION);
            // Because of the guard, the next level is unlocked only once per decision.
            GameManager.GetInstance.nextLevelUnlocked();
        }
    }
    
    public void GameOver1()
    {
        if (this.IsWin)
        {
            this.LevelComplite();
        }
        else
        {
            this.GameOver();
        }
        // SharedInstance is null when the scene has no Timer, so stopping is skipped in that case.
        if (Timer.SharedInstance)
        {
            Timer.SharedInstance.stopTimer();
        }
    }
    public void OnWatchAdpannal()
    {
        if (!watchadcallonce)
        {
            // Set before the availability check, so the call is used up even when no ad SDK
            // instance exists and nothing else happens.
            watchadcallonce = true;
            if (IronSourceIntegration.SharedInstance)
            {
                if (IronSourceIntegration.SharedInstance.isVideoAvailable() && !oncetimeshow)
                {
                    oncetimeshow = true;
                    watchAdPannal.SetActive(true);
                }
                else
                {
                    // Reached when no video is available or the panel was already shown once. The
                    // loss then goes on as if the player said no.
                    watchadFailed();
                }
            }
        }
    }

    public void watchAdComplete()
    {
        // Called when the ad finishes. It reports a yes to GameHealthManager and hides the panel.
        GameHealthManager.GetInstance.btn_watchAdYes();
        watchAdPannal.SetActive(false);
    }
    public void watchadFailed()
    {
        GameHealthManager.GetInstance.btn_watchAdNo();
        watchAdPannal.SetActive(false);
    }
    /// <summary>
    /// Cleared by GameOver and set by OnWatchAdpannal, so the ad path runs once per loss.
    /// </summary>
    public bool watchadcallonce;
}
