/*
 * Runs the game's menus, loading and result screens as one persistent singleton. Each frame,
 * Update calls the handler that GameStates holds for the current state, and that handler hides
 * every screen and then builds or shows its own, once, guarded by the shared callonce flag. Button
 * presses reach mainMenuEvents by object name and the Escape key is handled in Update; both switch
 * states or load scenes through loadLevel, and loadingDelay chooses the state to enter after a
 * load. Coins, unlocked and paid levels, one-time rewards and sound choices are kept in player
 * prefs. Pausing sets time scale and listener volume to zero, and every resume path sets both back
 * to one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs Awake. Any later GameManager compares itself with this
    /// one and destroys its own object, so a single copy survives scene loads.
    /// </summary>
    public static GameManager current = null;

    public Transform myTransform;
    
    public float xPos;
    public float yPos;
    public float yPosCredits = 400;
    public float xpos1;
    public float ypos1;
    /// <summary>
    /// Level picked on the level selection screen, 1 to 5. Odd numbers play in the "InGame" scene
    /// and even numbers in the "Ship" scene, as the level-select, replay and retry branches show.
    /// </summary>
    public int selectedLevelNo = 1;
    /// <summary>
    /// Highest level the player may choose. Start loads it from prefs with 1 as the default,
    /// nextLevelUnlocked raises it, and LevelSelection enables that many level buttons.
    /// </summary>
    public int totalUnlockedLevels = 1;
    public int totalLevels = 5;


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


    //====================================================================================
    private float musicSliderValue;
    private float musicThumbValue;
    private float soundSliderValue;
    private float soundThumbValue;
    /// <summary>
    /// Outcome read by GameDecision. True shows the win panel and pays the level reward; false
    /// shows the lose panel. The btn_win button sets it false before entering GAMEDECISION.
    /// </summary>
    public bool isYouWin;
    /// <summary>
    /// True only during the frame in which Escape went down. Update sets it back to false on every
    /// other frame.
    /// </summary>
    public bool isBackKeyPressed;

    /// <summary>
    /// One-time price for opening each level, set in Start: 100, 200, 400, 600 and 800 coins for
    /// levels 1 to 5.
    /// </summary>
    private int level1coins;
    private int level2coins;
    private int level3coins;
    private int level4coins;
    private int level5coins;
    /// <summary>
    /// Reward for the first win of each level, set in Start: 100, 200, 400, 600 and 1000 coins.
    /// </summary>
    private int level1Wincoins;
    private int level2Wincoins;
    private int level3Wincoins;
    private int level4Wincoins;
    private int level5Wincoins;

    /// <summary>
    /// Set while paused and during scene loads. InGame() returns at once while it is true, and the
    /// pause, resume and menu paths set it together with Time.timeScale.
    /// </summary>
    public bool isGamePause;
    //between ingameplay and pause
    public bool isobjectDeleted;

    //===========================================================================
    //screens
    public GameObject GUI;
    /// <summary>
    /// Screen roots are either assigned by name through assignInstanceToObject or created from
    /// Resources prefabs by the state handlers. Hiding a screen sets its local scale to zero
    /// instead of deactivating it, so the screen keeps its state while out of view.
    /// </summary>
    public GameObject SplashScreen;
    public GameObject HelpScreen;
    public GameObject CreditScreen;
    public GameObject ShopScreen;
    public GameObject ExitScreen;
    public GameObject MainMenuScreen;
    public GameObject AchievementScreen;
    public GameObject PauseScreen;
    public GameObject SettingScreen;
    public GameObject LoadingScreen;
    public GameObject LevelSelectionScreen;
    public GameObject GameOverScreen;
    public GameObject RateScreen;
    public GameObject PurchaseSuccessFailPopup;

    /// <summary>
    /// LoadingScreenPrefab and HelpScreenPrefab are filled from Resources when first needed.
    /// PurchaseSuccessPrefab is instantiated as it stands by InAppSuccessFailPopups.
    /// </summary>
    public GameObject LoadingScreenPrefab;
    public GameObject PauseScreenPrefab;
    public GameObject HelpScreenPrefab;
    public GameObject PurchaseSuccessPrefab;
    //============================================================================
    public bool callonce;
    /// <summary>
    /// The player's sound-effect and music choices. They are saved again each time setSoundStatus
    /// or setMusicStatus flips them.
    /// </summary>
    public bool soundStatus;
    public bool musicStatus;

    //=====================================================
    //##PURCHASE

    public bool isProductNotAvailable;
    public int purchaseID;
    public bool calloncepurchase;
    /// <summary>
    /// Result flags for the purchase popup. Pressing btn_purchaseok clears both when the popup is
    /// closed.
    /// </summary>
    public bool isPurchaseNotSuccess;
    public bool isPurchaseSuccess;


    //##PURCHASE
    //=======================================================================
    public Text text_arrowcount;
    public Text text_arrowhitcount;

    /// <summary>
    /// Cleared when gameplay starts and again when the result screen opens.
    /// </summary>
    public bool isvideoadclicked;
    //========================================================
    //##COINS LOGIC
    public int playerCoins;
    public Text text_playercoins;
    //##COINS LOGIC
    //==========================================

    //##BONUSCOINGINGAME
    public bool isBonusLevel;
    /// <summary>
    /// Unscaled time of the last accepted button press; mainMenuEvents ignores presses within 0.4 s
    /// of it. Awake seeds it, so presses in the first 0.4 s after start are ignored as well.
    /// </summary>
    private float lasttimeclick;

    //##BONUSCOINGINGAME
    //##SINGLETON INSTANCE
    private static GameManager _instance;
    /// <summary>
    /// Lazy accessor kept apart from current. The first read searches the loaded scenes for a
    /// GameManager; later reads return the cached reference.
    /// </summary>
    public static GameManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }

            return _instance;
        }
    }
    //##SINGLETON INSTANCE
    //===================================
    //called once at starting 
    public void Awake()
    {
        // NeverSleep keeps the screen from dimming or sleeping while this object exists.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A second GameManager, such as one placed in a scene that is loaded again, destroys its
        // own object and leaves the first one in charge.
        if (GameManager.current != null && GameManager.current != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Keeping this object across scene loads also keeps its coroutines running. loadLevel
            // relies on this when it starts a coroutine and then switches scene.
            DontDestroyOnLoad(this.gameObject);
            current = this;
            myTransform = transform;
        }

        //for sound
        soundStatus = PlayersPrefCustomised.GetBool(PlayersPrefCustomised.soundStatus, true);
        // Both settings default to on when nothing has been saved yet.
        musicStatus = PlayersPrefCustomised.GetBool(PlayersPrefCustomised.musicStatus, true);
        // Seeds the debounce clock used by mainMenuEvents.
        lasttimeclick = Time.unscaledTime;



    }

    private bool exitpopupflag;
    // Use this for initialization
    void Start()
    {

        // Handlers must be registered before the first state is set, because Update calls whatever
        // delegate GameStates holds for the current state.
        RegisterGameStates();
        GameStates.SetCurrentStateTo(GAME_STATE.SPLASH);
        level1coins = 100;
        level2coins = 200;
        level3coins = 400;
        level4coins = 600;
        level5coins = 800;

        level1Wincoins = 100;
        level2Wincoins = 200;
        level3Wincoins = 400;
        level4Wincoins = 600;
        level5Wincoins = 1000;

        // On a first run the defaults are one unlocked level and 200 coins. That covers the
        // 100-coin price of level 1 but not the 200 of level 2 plus level 1.
        totalUnlockedLevels = PlayersPrefCustomised.GetInt(PlayersPrefCustomised.totalUnlockedLevels, 1);
        isBonusLevel = false;

        playerCoins = PlayersPrefCustomised.GetInt(PlayersPrefCustomised.playerCoins, 200);

    }

    /// <summary>
    /// Raises the unlock count only when the won level is the highest unlocked one. Example: with
    /// totalUnlockedLevels at 2, winning level 2 saves 3 and the count becomes 3; winning level 1
    /// again changes nothing. The saved value is selectedLevelNo + 1 while the field grows by one,
    /// and the two agree when the selected level equals the count.
    /// </summary>
    public void nextLevelUnlocked()
    {
        if (selectedLevelNo >= totalUnlockedLevels)
        {
            PlayersPrefCustomised.SetInt(PlayersPrefCustomised.totalUnlockedLevels, selectedLevelNo + 1);
            totalUnlockedLevels += 1;
        }
    }


    /// <summary>
    /// After half a second of scaled time the main menu scene is loaded again through loadLevel.
    /// The coroutine loadLevel starts then puts the game in MAINMENU, or in LEVELSELECTION when
    /// nextbuttonclicked is set.
    /// </summary>
    IEnumerator waitTimeOfSplash()
    {
        yield return new WaitForSeconds(0.5f);
        loadLevel("MainMenu");

    }
    /// <summary>
    /// calloncesplash makes Splash act once per run. nextbuttonclicked tells loadingDelay to open
    /// level selection instead of the main menu after the next main menu load.
    /// </summary>
    private bool calloncesplash;
    private bool nextbuttonclicked;

    /// <summary>
    /// Frees assets that no object references any more, then forces a full garbage collection.
    /// </summary>
    public void cleanUnusedResources()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// Runs the current state's handler every frame, then handles Escape, which is also the device
    /// back button on Android. What Escape does depends on the active scene and the current state.
    /// </summary>
    void Update()
    {
        // A state with no registered handler leaves this null, and then nothing runs for that
        // frame.
        if (null != GameStates._currentState)
            GameStates._currentState();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The click sound plays for every Escape press, even in states that have no branch
            // below.
            SoundIntegration.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK_SOUND, transform);


            // In the menu scene, back toggles between the main menu and the exit prompt, returns
            // the sub screens to the main menu and help to settings. During LOADING it refuses
            // with a toast.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                if (GameStates.currentState == GAME_STATE.MAINMENU)//HOME
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.EXIT);

                }
                else if (GameStates.currentState == GAME_STATE.EXIT)//EXIT
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);

                }
                else if (GameStates.currentState == GAME_STATE.LEVELSELECTION)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);

                }
                else if (GameStates.currentState == GAME_STATE.SETTINGS)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);//PREVIOUS

                }
                else if (GameStates.currentState == GAME_STATE.CREDITS)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);//PREVIOUS

                }
                else if (GameStates.currentState == GAME_STATE.SHOP)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);//PREVIOUS

                }
                else if (GameStates.currentState == GAME_STATE.HELP)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.SETTINGS);//PREVIOUS

                }
                else if (GameStates.currentState == GAME_STATE.LOADING)
                {
                    NativeFunctionalityIntegration.SharedInstance.showToastMessage("You cannot go back from this screen.");
                }
            }
            else if (SceneManager.GetActiveScene().name == ("InGame") || SceneManager.GetActiveScene().name == ("Ship"))
            {

                // In the gameplay scenes, back pauses the game unless a cut scene manager instance
                // exists; in that case the press does nothing.
                if (GameStates.currentState == GAME_STATE.INGAME)//HOME
                {
                    if (CutSceneManager.instance)
                    {

                    }
                    else
                    {
                        GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);
                    }

                }
                else if (GameStates.currentState == GAME_STATE.PAUSEMENU)//Pause
                {
                    // Leaving pause has to undo everything PauseMenu() set: time scale, listener
                    // volume, the pause flag and the sound mode.
                    Time.timeScale = 1;
                    AudioListener.volume = 1;
                    SoundIntegration.GetInstance.setSoundMode(soundStatus);
                    isGamePause = false;
                    GameStates.SetCurrentStateTo(GAME_STATE.INGAME);

                }
                else if (GameStates.currentState == GAME_STATE.SETTINGS)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);//PREVIOUS

                }
                else if (GameStates.currentState == GAME_STATE.HELP &&
                    GameStates.previousState == GAME_STATE.SETTINGS)
                {
                    // Back closes help to settings only when help was opened from settings. Help
                    // reached any other way ignores the back key in gameplay scenes.
                    GameStates.SetCurrentStateTo(GAME_STATE.SETTINGS);
                }
                else if (GameStates.currentState == GAME_STATE.GAMEDECISION)
                {
                    // On the result screen, back leaves the gameplay scene for the main menu.
                    loadLevel("MainMenu");
                }
                else if (GameStates.currentState == GAME_STATE.LOADING)
                {
                    NativeFunctionalityIntegration.SharedInstance.showToastMessage("You cannot go back from this screen.");
                }

            }
            isBackKeyPressed = true;
        }
        else
        {
            isBackKeyPressed = false;
        }
    }
    //================================================================
    //##ASSIGNING EACH ELEMENT
    public void assignInstanceToObject(string objectname, GameObject assignedObject)
    {
        // Matching is by case-insensitive substring, so a name such as "MainMenu_Panel" still
        // matches. "gui" and "splash" are each tested on their own. The rest form one chain in
        // which the first match wins, so a name holding both "mainmenu" and "help" sets only
        // MainMenuScreen.
        objectname = objectname.ToLower();
        if (objectname.Contains("gui"))
        {
            GUI = assignedObject;
        }
        if (objectname.Contains("splash"))
        {
            SplashScreen = assignedObject;
        }
        if (objectname.Contains("mainmenu"))
        {
            MainMenuScreen = assignedObject;
        }
        else if (objectname.Contains("help"))
        {
            HelpScreen = assignedObject;
        }
        else if (objectname.Contains("shop"))
        {
            ShopScreen = assignedObject;
        }
        else if (objectname.Contains("exit"))
        {
            ExitScreen = assignedObject;
        }
        else if (objectname.Contains("credit"))
        {
            CreditScreen = assignedObject;
        }

        else if (objectname.Contains("pause"))
        {
            PauseScreen = assignedObject;
        }
        else if (objectname.Contains("rateus"))
        {
            RateScreen = assignedObject;
        }
        else if (objectname.Contains("gameover"))
        {
            GameOverScreen = assignedObject;
        }
        else if (objectname.Contains("achievement"))
        {
            AchievementScreen = assignedObject;
        }
        else if (objectname.Contains("settings"))
        {
            SettingScreen = assignedObject;
        }
        else if (objectname.Contains("loading"))
        {
            LoadingScreen = assignedObject;
        }
        else if (objectname.Contains("levelselection"))
        {
            LevelSelectionScreen = assignedObject;
        }
    }
    //##REGISTER GAMESTATE
    public void RegisterGameStates()
    {
        // Binds each GAME_STATE to the handler that Update calls every frame while that state is
        // current.
        GameStates.RegisterStates(GAME_STATE.SPLASH, Splash);
        GameStates.RegisterStates(GAME_STATE.MAINMENU, MainMenu);
        GameStates.RegisterStates(GAME_STATE.SHOP, Shop);
        GameStates.RegisterStates(GAME_STATE.HELP, Help);
        GameStates.RegisterStates(GAME_STATE.INGAME, InGame);
        GameStates.RegisterStates(GAME_STATE.LOADING, Loading);
        GameStates.RegisterStates(GAME_STATE.LEVELSELECTION, LevelSelection);
        GameStates.RegisterStates(GAME_STATE.ACHIEVEMENT, Achievement);
        GameStates.RegisterStates(GAME_STATE.CREDITS, Credits);
        GameStates.RegisterStates(GAME_STATE.SETTINGS, Settings);
        GameStates.RegisterStates(GAME_STATE.PAUSEMENU, PauseMenu);
        GameStates.RegisterStates(GAME_STATE.GAMEDECISION, GameDecision);
        GameStates.RegisterStates(GAME_STATE.TUTORIAL, Tutorial);
        GameStates.RegisterStates(GAME_STATE.EXIT, Exit);
        GameStates.RegisterStates(GAME_STATE.RATEUS, Rateus);
    }
    //##SPLASH SCREEN
    private void Splash()
    {
        // Waits until the MainMenu scene is active, then starts the splash delay once and applies
        // the saved sound settings.
        if (SceneManager.GetActiveScene().name == "MainMenu" && (!calloncesplash))
        {
            calloncesplash = true;
            StartCoroutine(waitTimeOfSplash());
            ResumeSound();
        }

    }
    //##COINS UPDATE 
    public void updateCoins(int coins)
    {
        // Starts from the saved balance, not the field, and counts a missing key as 0. Example:
        // with 250 saved, updateCoins(-200) saves, stores and shows 50. Passing 0 only refreshes
        // the label.
        playerCoins = PlayersPrefCustomised.GetInt(PlayersPrefCustomised.playerCoins, 0);
        playerCoins = playerCoins + coins;
        PlayersPrefCustomised.SetInt(PlayersPrefCustomised.playerCoins, playerCoins);
        // Only the coin label of the screen that matches the current state is refreshed. The path
        // to the label differs between the InGame and Ship HUD layouts.
        if (GameStates.currentState == GAME_STATE.MAINMENU)
        {
            MainMenuScreen.transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
        }
        else if (GameStates.currentState == GAME_STATE.LEVELSELECTION)
        {
            LevelSelectionScreen.transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
        }
        else if (GameStates.currentState == GAME_STATE.SHOP)
        {
            ShopScreen.transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
        }
        else if (GameStates.currentState == GAME_STATE.INGAME)
        {
            if (SceneManager.GetActiveScene().name == ("InGame"))
            {
                GUI.transform.GetChild(0).GetChild(0).transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
            }
            else if (SceneManager.GetActiveScene().name == ("Ship"))
            {
                GUI.transform.GetChild(0).transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
            }
        }
        else if (GameStates.currentState == GAME_STATE.GAMEDECISION && GameOverScreen != null)
        {
            GameOverScreen.transform.GetChild(0).transform.Find("txt_wincoins").GetComponent<Text>().text = playerCoins + string.Empty;
        }


    }
 

    //##MAIN MENU EVENTS
    public void mainMenuEvents(GameObject buttonClickedObject)
    {
        // The debounce uses unscaled time, so it still works while Time.timeScale is 0 in the
        // pause menu. A press 0.3 s after the last accepted one is dropped; one 0.5 s after it is
        // handled.
        if ((Time.unscaledTime - lasttimeclick) < 0.4f)
        {
            print("less");
            return;
        }

        lasttimeclick = Time.unscaledTime;
        string btnName = buttonClickedObject.name;
        SoundIntegration.playSoundOneShot(SOUND_CLIP.BUTTON_CLICK_SOUND, transform);
        // Buttons are told apart by their GameObject name. A button whose name matches no case
        // only plays the click sound.
        switch (btnName)
        {

            // Before going to the menu, the pause is undone: time scale and listener volume go
            // back to 1.
            case "btn_home":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;
                loadLevel("MainMenu");

                GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
                break;
            case "btn_menupause":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;
                loadLevel("MainMenu");
                GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
                break;
            case "btn_settingpause":
                Time.timeScale = 1;
                GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
                break;
            case "btn_helpclose":

                // In the menu scene, closing help returns to whichever state opened it. In
                // gameplay it returns to settings if help was opened from there, and otherwise
                // straight to play.
                if (Application.loadedLevelName == "MainMenu")
                {
                    GameStates.SetCurrentStateTo(GameStates.previousState);
                }
                else if (GameStates.previousState == GAME_STATE.SETTINGS)
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.SETTINGS);
                }
                else
                {
                    GameStates.SetCurrentStateTo(GAME_STATE.INGAME);
                }
                break;
            case "btn_left":

                // Both arrow buttons swap which of the two help pages, help1 or help2, is visible.
                if (HelpScreen.transform.Find("help2").gameObject.activeSelf)
                {
                    HelpScreen.transform.Find("help2").gameObject.SetActive(false);
                    HelpScreen.transform.Find("help1").gameObject.SetActive(true);
                }
                else
                {
                    HelpScreen.transform.Find("help2").gameObject.SetActive(true);
                    HelpScreen.transform.Find("help1").gameObject.SetActive(false);
                }
                break;
            case "btn_right":
                if (HelpScreen.transform.Find("help2").gameObject.activeSelf)
                {
                    HelpScreen.transform.Find("help2").gameObject.SetActive(false);
                    HelpScreen.transform.Find("help1").gameObject.SetActive(true);
                }
                else
                {
                    HelpScreen.transform.Find("help2").gameObject.SetActive(true);
                    HelpScreen.transform.Find("help1").gameObject.SetActive(false);
                }
                break;
            case "btn_replay":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;


                // Odd levels replay in the "InGame" scene and even levels in the "Ship" scene. A
                // level number outside 1 to 5 loads nothing.
                if (selectedLevelNo == 1 || selectedLevelNo == 3 || selectedLevelNo == 5)
                {
                    loadLevel("InGame");
                }
                else if (selectedLevelNo == 2 || selectedLevelNo == 4)
                {
                    loadLevel("Ship");
                }

                break;
            case "btn_play":
                GameStates.SetCurrentStateTo(GAME_STATE.LEVELSELECTION);

                break;
            case "btn_skipcutscene":
                GameStates.SetCurrentStateTo(GAME_STATE.LEVELSELECTION);
                break;
            case "btn_gpg":
                // Child 0 of the button shows the signed-in look and child 1 the signed-out look,
                // matching Settings(). A press signs out when a sign-in is valid and signs in
                // otherwise.
                if (GooglePlayIntegration.SharedInstance.isValidorNot())
                {
                    SettingScreen.transform.Find("btn_gpg").GetChild(1).gameObject.SetActive(true);
                    SettingScreen.transform.Find("btn_gpg").GetChild(0).gameObject.SetActive(false);
                    GooglePlayIntegration.SharedInstance.logout();
                }
                else
                {
                    SettingScreen.transform.Find("btn_gpg").GetChild(1).gameObject.SetActive(false);
                    SettingScreen.transform.Find("btn_gpg").GetChild(0).gameObject.SetActive(true);
                    GooglePlayIntegration.SharedInstance.login();
                }
                break;

            case "btn_youtube":
                // One-time reward: the "alreadygiven" key grants 10 coins and hides the button's
                // badge on the first press only. The link opens on every press.
                if (!PlayersPrefCustomised.HasKey("alreadygiven"))
                {
                    PlayersPrefCustomised.SetInt("alreadygiven", 1);
                    updateCoins(10);
                    buttonClickedObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                Application.OpenURL("https://www.youtube.com/watch?v=JthilAJjjW8");
                break;
            case "btn_level":
                nextbuttonclicked = false;
                isBonusLevel = false;
                // The level number comes from the button's txt_levelNum label, so that label must
                // hold a plain integer or int.Parse throws.
                selectedLevelNo = int.Parse(buttonClickedObject.transform.Find("txt_levelNum").GetComponent<Text>().text);
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("LevelSelectionClick", "LevelSelectionClick", selectedLevelNo + string.Empty);
                // Each level costs coins only once: the "levelNspent" key marks it as paid, and
                // later selections load it free. Example: with 250 coins, level 2 takes 200,
                // leaves 50 and saves "level2spent"; with 150 coins the not-enough-coins popup
                // shows instead.
                if (selectedLevelNo == 1)
                {
                    if (PlayersPrefCustomised.HasKey("level1spent"))
                    {
                        loadLevel("InGame");
                    }
                    else if (playerCoins >= level1coins)
                    {
                        PlayersPrefCustomised.SetInt("level1spent", 1);
                        updateCoins(-level1coins);
                        loadLevel("InGame");
                    }
                    else
                    {
                        NativeFunctionalityIntegration.SharedInstance.showPopup("          Not Enough Coins", "Watch video ads or play bonus level");
                    }
                }
                else if (selectedLevelNo == 2)
                {
                    if (PlayersPrefCustomised.HasKey("level2spent"))
                    {
                        loadLevel("Ship");
                    }
                    else if (playerCoins >= level2coins)
                    {
                        PlayersPrefCustomised.SetInt("level2spent", 1);
                        updateCoins(-level2coins);
                        loadLevel("Ship");
                    }
                    else
                    {
                        NativeFunctionalityIntegration.SharedInstance.showPopup("          Not Enough Coins", "Watch video ads or play bonus level");
                    }
                }
                else if (selectedLevelNo == 3)
                {
                    if (PlayersPrefCustomised.HasKey("level3spent"))
                    {
                        loadLevel("InGame");
                    }
                    else if (playerCoins >= level3coins)
                    {
                        PlayersPrefCustomised.SetInt("level3spent", 1);
                        updateCoins(-level3coins);
                        loadLevel("InGame");
                    }
                    else
                    {
                        NativeFunctionalityIntegration.SharedInstance.showPopup("          Not Enough Coins", "Watch video ads or play bonus level");
                    }
                }
                else if (selectedLevelNo == 4)
                {
                    print(playerCoins + "inside2" + level4coins);
                    if (PlayersPrefCustomised.HasKey("level4spent"))
                    {
                        print("inside1");
                        loadLevel("Ship");
                    }
                    else if (playerCoins >= level4coins)
                    {
                        print(playerCoins + "inside2" + level4coins);
                        PlayersPrefCustomised.SetInt("level4spent", 1);
                        updateCoins(-level4coins);
                        loadLevel("Ship");
                    }
                    else
                    {
                        print("inbside popup");
                        NativeFunctionalityIntegration.SharedInstance.showPopup("          Not Enough Coins", "Watch video ads or play bonus level");
                    }


                }
                else if (selectedLevelNo == 5)
                {
                    if (PlayersPrefCustomised.HasKey("level5spent"))
                    {
                        loadLevel("InGame");
                    }
                    else if (playerCoins >= level5coins)
                    {
                        PlayersPrefCustomised.SetInt("level5spent", 1);
                        updateCoins(-level5coins);
                        loadLevel("InGame");
                    }
                    else
                    {
                        NativeFunctionalityIntegration.SharedInstance.showPopup("          Not Enough Coins", "Watch video ads or play bonus level");
                    }
                }

                break;
            //##BONUS
            case "btn_bonuslevel":
                // The bonus run reuses level 1's number and the "InGame" scene. isBonusLevel makes
                // GameDecision show a coin popup instead of the result screen.
                selectedLevelNo = 1;
                nextbuttonclicked = false;
                isBonusLevel = true;
                loadLevel("InGame");
                break;

            case "btn_levelbonus":
                selectedLevelNo = 1;
                // Unlike btn_bonuslevel, this also sets nextbuttonclicked, so the next main menu
                // load opens level selection.
                nextbuttonclicked = true;
                isBonusLevel = true;
                loadLevel("InGame");
                break;

            case "btn_mainmenu":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;

                loadLevel("MainMenu");

                break;
            case "btn_pause":
                GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);

                break;
            case "btn_win":
                // Marks the run as lost before the result screen opens.
                setGameWin(false);

                GameStates.SetCurrentStateTo(GAME_STATE.GAMEDECISION);
                break;
            case "btn_resumepause":
                // This is the same undo as the Escape path in Update: restore time scale, volume
                // and sound mode, then return to INGAME.
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;
                SoundIntegration.GetInstance.setSoundMode(soundStatus);
                GameStates.SetCurrentStateTo(GAME_STATE.INGAME);

                break;
            case "btn_replypause":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;
                SoundIntegration.GetInstance.setSoundMode(soundStatus);


                if (selectedLevelNo == 1 || selectedLevelNo == 3 || selectedLevelNo == 5)
                {
                    loadLevel("InGame");
                }
                else if (selectedLevelNo == 2 || selectedLevelNo == 4)
                {
                    loadLevel("Ship");
                }
                break;
            case "btn_500coins":
                // The purchase buttons pass product index 0, 1 or 2 to the purchase helper.
                InAppIntegration.SharedInstance.PurchaseProduct(0);
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("Purchase10RS", "Purchase10RS", "10");
                break;
            case "btn_1000coins":
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("Purchase10RS", "Purchase10RS", "50");
                InAppIntegration.SharedInstance.PurchaseProduct(1);
                break;
            case "btn_2000coins":
                InAppIntegration.SharedInstance.PurchaseProduct(2);
                break;
            case "btn_watchvideo":
                // Rewarded video requests pass a slot index: 0 for the menu and level buttons, 1
                // for the store, 2 for the speed button and 3 for continuing a run.
                IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked(0);
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("MenuAd", "MenuAd", "1");
                break;
            case "btn_videolevel":
                IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked(0);
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("MenuAd", "MenuAd", "1");
                break;
            case "btn_watchvideostore":
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("StoreAd", "StoreAd", "50");
                IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked(1);
                break;
            case "WatchAdsIncressSpeed":
                print("spped booster video");
                IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked(2);
                break;
            case "btn_purchaseok":

                //##SUCCESS OR FAIL POPUP   
                if (PurchaseSuccessFailPopup != null)
                {
                    // The popup is destroyed rather than hidden, and the state goes back to the
                    // one that was current before it.
                    Destroy(PurchaseSuccessFailPopup);
                    PurchaseSuccessFailPopup = null;
                }
                //##SUCCESS OR FAIL POPUP  
                isPurchaseSuccess = false;
                isPurchaseNotSuccess = false;
                GameStates.SetCurrentStateTo(GameStates.previousState);
                break;
            case "btn_help":
                IronSourceIntegration.SharedInstance.ShowInterstitialButtonClicked();
                GameStates.SetCurrentStateTo(GAME_STATE.HELP);


                break;
            case "btn_credit":
                GameStates.SetCurrentStateTo(GAME_STATE.CREDITS);
                break;
            case "btn_sound":

                setSoundStatus(buttonClickedObject);
                break;

            case "btn_privacypolicy":
                // Opens the privacy page in the system browser.
                Application.OpenURL("http://www.gamestudio.example/privacy-policy/");
                break;


            case "btn_leaderboard":
                GooglePlayIntegration.SharedInstance.showLeaderboardComputer();
                break;
            case "btn_shop":
                GameStates.SetCurrentStateTo(GAME_STATE.SHOP);
                break;


            case "btn_share":
                NativeFunctionalityIntegration.SharedInstance.ShareScreenshotWithText();
                break;



            case "btn_back":
                // The on-screen back button goes through backButtonClicked, which handles some
                // states differently from the Escape handling in Update.
                backButtonClicked();
                break;
            case "btn_exit":
                GameStates.SetCurrentStateTo(GAME_STATE.EXIT);
                break;
            case "btn_yes":
                Application.Quit();
                break;
            case "btn_no":
                {
                    // Declining the exit prompt returns to the main menu in the menu scene, or to
                    // the pause menu in a gameplay scene.
                    if (SceneManager.GetActiveScene().name == ("MainMenu"))
                    {
                        GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
                    }
                    if (SceneManager.GetActiveScene().name == ("InGame") || SceneManager.GetActiveScene().name == ("Ship"))
                    {
                        GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);
                    }
                    
                    
                }
                break;
            case "btn_settings":
                GameStates.SetCurrentStateTo(GAME_STATE.SETTINGS);
                break;
            case "btn_music":
                setMusicStatus(buttonClickedObject);
                break;
            case "btn_retry":
                isGamePause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;

                if (selectedLevelNo == 1 || selectedLevelNo == 3 || selectedLevelNo == 5)
                {
                    loadLevel("InGame");
                }
                else if (selectedLevelNo == 2 || selectedLevelNo == 4)
                {
                    loadLevel("Ship");
                }
                break;
            case "btn_next":
                // Reloads the menu with nextbuttonclicked set, so loadingDelay ends in
                // LEVELSELECTION. The SPLASH state set here finds calloncesplash already true and
                // does not start the splash delay again.
                nextbuttonclicked = true;
                loadLevel("MainMenu");
                GameStates.SetCurrentStateTo(GAME_STATE.SPLASH);
                break;
            case "btn_btnok":
                break;
            case "btn_achivement":
                GameStates.SetCurrentStateTo(GAME_STATE.ACHIEVEMENT);
                break;
            case "btn_rateus":
                Application.OpenURL("http://play.google.com/store/apps/details?id=com.quadarex.namaste.england");
                break;
            case "btn_facebookinvite":
                break;
            case "btn_fbshare":
                break;


            case "btn_watchaddcontinue":

                // Clears the one-shot ad flag on whichever gameplay controller exists, then asks
                // for rewarded video slot 3.
                if (GameContol.Insatnce)
                {
                    GameContol.Insatnce.watchadcallonce = false;
                }
                if (BoatInGameController.GetInstance)
                {
                    BoatInGameController.GetInstance.watchadcallonce = false;
                }
                Debug.Log ("5555555");
                IronSourceIntegration.SharedInstance.ShowRewardedVideoButtonClicked(3);
                break;

            case "btn_watchaddfailed":
                // When no continue ad is watched, the gameplay controller is told through
                // watchadFailed. GameContol is tried first and BoatInGameController otherwise.
                if (GameContol.Insatnce)
                {
                    GameContol.Insatnce.watchadcallonce = false;
                    GameContol.Insatnce.watchadFailed();
                }
                else
                {
                    if (BoatInGameController.GetInstance)
                    {
                        BoatInGameController.GetInstance.watchadcallonce = false;
                    }
                    BoatInGameController.GetInstance.watchadFailed();
                }
                break;
        }
    }
    //##ASSIGNING EACH ELEMENT
    //=========================================================
    //##ASSIGNING EACH TEXT ELEMENT
    public void assignTextInstanceToObject(string objectname, GameObject assignedObject)
    {
        // Uses the same case-insensitive substring match as assignInstanceToObject, here for the
        // HUD text labels; the first match in the chain wins.
        objectname = objectname.ToLower();
        if (objectname.Contains("text_playercoins"))
        {
            text_playercoins = assignedObject.GetComponent<Text>();
        }
        else if (objectname.Contains("text_arrowcount"))
        {
            text_arrowcount = assignedObject.GetComponent<Text>();
        }
        else if (objectname.Contains("text_arrowhitcount"))
        {
            text_arrowhitcount = assignedObject.GetComponent<Text>();
        }


    }
    //##ASSIGNING EACH TEXT ELEMENT
    //=======================================================================
    //==============*******======================
    //##SETTING STATUS FOR SOUND
    private void setSoundStatus(GameObject soundButtonObj)
    {
        // Flips soundStatus and the button icons: child 1 shows while sound is on and child 0
        // while it is off. The new value goes to SoundIntegration and is then saved to prefs.
        if (soundStatus)
        {
            soundButtonObj.transform.GetChild(0).gameObject.SetActive(true);
            soundButtonObj.transform.GetChild(1).gameObject.SetActive(false);

            soundStatus = false;
            SoundIntegration.GetInstance.setSoundMode(soundStatus);

        }
        else
        {
            soundButtonObj.transform.GetChild(0).gameObject.SetActive(false);
            soundButtonObj.transform.GetChild(1).gameObject.SetActive(true);
            soundStatus = true;
            SoundIntegration.GetInstance.setSoundMode(soundStatus);
        }

        //##PLAYER PREF
        PlayersPrefCustomised.SetBool(PlayersPrefCustomised.soundStatus, soundStatus);
        //##PLAYER PREF
    }
    //#SETTING STATUS FOR SOUND
    //==========================================
    //##SETTING STATUS FOR MUSIC
    private void setMusicStatus(GameObject soundButtonObj)
    {
        // Turning music on starts background music only outside gameplay. In INGAME it calls
        // stopBgSound, so music stays off during play even when enabled. Turning it off mutes it,
        // and the choice is saved afterwards.
        if (musicStatus)
        {
            soundButtonObj.transform.GetChild(0).gameObject.SetActive(true);
            soundButtonObj.transform.GetChild(1).gameObject.SetActive(false);
            musicStatus = false;
            PlayBackgroundSound.GetInstance.muteBGSound();

        }
        else
        {
            soundButtonObj.transform.GetChild(0).gameObject.SetActive(false);
            soundButtonObj.transform.GetChild(1).gameObject.SetActive(true);
            musicStatus = true;
           if(GameStates.currentState == GAME_STATE.INGAME)
            PlayBackgroundSound.GetInstance.stopBgSound();
           else
            PlayBackgroundSound.GetInstance.PlayBgSound();
        }

        //##PLAYER PREF
        PlayersPrefCustomised.SetBool(PlayersPrefCustomised.musicStatus, musicStatus);
        //##PLAYER PREF
    }
    //##SETTING STATUS FOR MUSIC
    //##RESUME SOUNDS
    private void ResumeSound()
    {
        // Applies the saved choices. Background music plays only in MAINMENU or EXIT and is
        // stopped in any other state; effects are switched on when soundStatus is on. Nothing here
        // turns sound off.
        if (musicStatus)
        {
            if (GameStates.currentState == GAME_STATE.MAINMENU || GameStates.currentState == GAME_STATE.EXIT)
                PlayBackgroundSound.GetInstance.PlayBgSound();
            else
                PlayBackgroundSound.GetInstance.stopBgSound();
            PlayersPrefCustomised.SetBool(PlayersPrefCustomised.musicStatus, musicStatus);
        }

        if (soundStatus)
        {
            SoundIntegration.GetInstance.setSoundMode(true);
        }
    }
    //##RESUME SOUNDS

    //###KEYBOARD BACK
    private void backButtonClicked()
    {

        // From settings, this returns to the main menu in the menu scene and to the pause menu
        // elsewhere. Leaving the pause menu restores time scale, volume and sound mode, like the
        // other resume paths.
        if ((GameStates.currentState == GAME_STATE.MAINMENU))
        {
            GameStates.SetCurrentStateTo(GAME_STATE.EXIT);

        }
        else if (GameStates.currentState == GAME_STATE.EXIT)
        {
            GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
        }
        else if (GameStates.currentState == GAME_STATE.LEVELSELECTION)
        {
            GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);

        }
        else if (GameStates.currentState == GAME_STATE.SETTINGS)
        {
            if (Application.loadedLevelName == "MainMenu")
            {
                GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
            }
            else
            {
                GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);
            }

        }
        else if (GameStates.currentState == GAME_STATE.CREDITS)
        {
            GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
        }
        else if (GameStates.currentState == GAME_STATE.SHOP)
        {
            GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
        }
        else if (GameStates.currentState == GAME_STATE.PAUSEMENU)
        {
            Time.timeScale = 1;
            AudioListener.volume = 1;
            SoundIntegration.GetInstance.setSoundMode(soundStatus);
            isGamePause = false;
            GameStates.SetCurrentStateTo(GAME_STATE.INGAME);
        }

    }
    //###KEYBOARD BACK

    public void setSoundval()
    {
    }

    //##AFTER SPLASH SCREEN
    private void AfterSplash()
    {

    }
    //##AFTER SPLASH SCREEN

    //==========================================
    //##SHOP
    private void Shop()
    {
        // The first visit builds the shop from the "PREFABS/shop" resource under GUI; later visits
        // scale the existing one back to full size. updateCoins(0) then writes the balance,
        // because the state is already SHOP.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            if (ShopScreen == null)
            {
                ShopScreen = Instantiate(Resources.Load("PREFABS/shop") as GameObject);
                ShopScreen.transform.SetParent(GUI.transform, false);
            }
            else
            {
                ShopScreen.transform.localScale = Vector3.one;
            }
            updateCoins(0);
        }
    }
    //##SHOP
    //=======================================
    //##UTILITIES
    public bool isGamePaused()
    {
        return isGamePause;
    }
    public void SetisGamePaused(bool isTrue)
    {
        isGamePause = isTrue;
    }
    public void setGameWin(bool isTrue)
    {
        isYouWin = isTrue;
    }
    //##UTILITIES
    //============================
    //##INGAME
    private void InGame()
    {
        // While isGamePause is set, including during the load that leads here, this handler does
        // nothing. The first unpaused frame clears isvideoadclicked, hides all menu screens and
        // stops background music.
        if (isGamePause)

        {
            return;
        }
        if (!callonce)
        {
            GetInstance.isvideoadclicked = false;
            setAllScreenDisable();
            callonce = true;
            PlayBackgroundSound.GetInstance.stopBgSound();

        }
    }
    //insufficient coins watch ads panel behaviour
    public void gotoRewardedAgain()
    {
        // Grants 50 coins and refreshes the visible label through updateCoins.
        updateCoins(50);
    }
    //##INGAME
    //=====================================
    //##DISABLE SCREEN
    private void setAllScreenDisable()
    {
        // Hides every known screen by scaling it to zero and skips any that are null. Help is the
        // exception: when the state is PAUSEMENU it is destroyed and cleared, so Help() builds a
        // new one from Resources next time.
        if (SplashScreen != null)
        {
            SplashScreen.transform.localScale = Vector3.zero;
        }
        if (HelpScreen != null)
        {
            if (GameStates.currentState == GAME_STATE.PAUSEMENU)
            {
                Destroy(HelpScreen);
                HelpScreen = null;
            }
            else
            {
                HelpScreen.transform.localScale = Vector3.zero;
            }
        }
        if (LoadingScreen != null)
        {
            LoadingScreen.transform.localScale = Vector3.zero;
        }
        if (CreditScreen != null)
        {
            CreditScreen.transform.localScale = Vector3.zero;
        }
        if (ShopScreen != null)
        {
            ShopScreen.transform.localScale = Vector3.zero;
        }
        if (ExitScreen != null)
        {
            ExitScreen.transform.localScale = Vector3.zero;
        }
        if (MainMenuScreen != null)
        {
            MainMenuScreen.transform.localScale = Vector3.zero;
        }
        if (PauseScreen != null)
        {
            PauseScreen.transform.localScale = Vector3.zero;
        }
        if (RateScreen != null)
        {
            RateScreen.transform.localScale = Vector3.zero;
        }
        if (GameOverScreen != null)
        {
            GameOverScreen.transform.localScale = Vector3.zero;
        }
        if (SettingScreen != null)
        {
            SettingScreen.transform.localScale = Vector3.zero;
        }
        if (LevelSelectionScreen != null)
        {
            LevelSelectionScreen.transform.localScale = Vector3.zero;
        }
        if (AchievementScreen != null)
        {
            AchievementScreen.transform.localScale = Vector3.zero;
        }
    }
    //##DISABLE SCREEN
    //===============================
    //##MAIN MENU

    private void MainMenu()
    {
        // Acts only once the MainMenu scene is loaded, since the state can be set before the scene
        // switch completes. Coming from the result screen, from loading or from a main menu
        // reload, the menu appears after a one-second delay; from its own sub screens it appears
        // at once.
        if (!callonce)
        {
            if (Application.loadedLevelName == "MainMenu")
            {

                setAllScreenDisable();
                callonce = true;
                isGamePause = false;
                ResumeSound();
                if (GameStates.previousState == GAME_STATE.GAMEDECISION || GameStates.previousState == GAME_STATE.LOADING || GameStates.previousState == GAME_STATE.MAINMENU)
                {
                    StartCoroutine(waitforLittleTime());
                }
                else
                {

                    MainMenuScreen.transform.localScale = Vector3.one;
                    MainMenuScreen.transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
                    if (PlayersPrefCustomised.HasKey("alreadygiven"))
                    {
                        MainMenuScreen.transform.Find("btn_youtube").transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    IEnumerator waitforLittleTime()
    {
        // This scaled-time wait would not finish while Time.timeScale is 0. loadingDelay sets it
        // to 1 before entering MAINMENU.
        yield return new WaitForSeconds(1);

        MainMenuScreen.transform.localScale = Vector3.one;
        MainMenuScreen.transform.Find("txt_coins").GetComponent<Text>().text = playerCoins + string.Empty;
        if (PlayersPrefCustomised.HasKey("alreadygiven"))
        {
            MainMenuScreen.transform.Find("btn_youtube").transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    //##MAIN MENU
    //==============================


    //##ACHIEVEMENTS
    private void Achievement()
    {
        // Shows a screen that must already be assigned, then asks UIAnimationManager to animate it
        // by the state's name.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            AchievementScreen.transform.localScale = Vector3.one;
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##ACHIEVEMENTS
    //=========================================
    //##HELP
    private void Help()
    {
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            // Reuses the help screen if it exists, or builds it from the "PREFABS/help" resource
            // under GUI. Then it requests an interstitial and the entry animation.
            if (HelpScreen != null)
            {
                HelpScreen.transform.localScale = Vector3.one;
            }
            else
            {
                HelpScreenPrefab = Resources.Load("PREFABS/help") as GameObject;
                HelpScreen = Instantiate(HelpScreenPrefab);
                HelpScreen.transform.SetParent(GUI.transform, false);
            }


            IronSourceIntegration.SharedInstance.ShowInterstitialButtonClicked();
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());

        }
    }
    //##HELP
    //===========================
    //##LOADING
    private void Loading()
    {
        // Creates the loading screen from "PREFABS/loading" without a parent. loadingAsync waits
        // for this object, so the scene load begins on a frame after LOADING is entered.
        if (!callonce)
        {
            callonce = true;
            setAllScreenDisable();
            if (LoadingScreen == null)
            {
                LoadingScreenPrefab = Resources.Load("PREFABS/loading") as GameObject;
                LoadingScreen = Instantiate(LoadingScreenPrefab);
            }
            if (LoadingScreen != null)
            {
            }
        }
    }
    
    /// <summary>
    /// Gameplay scenes go through the LOADING state and an asynchronous load with a progress bar,
    /// and stay paused meanwhile. Any other scene loads at once. loadingDelay is started first so
    /// that it keeps running on this persistent object after the switch and sets the next state.
    /// </summary>
    public void loadLevel(string levelName)
    {
        if (levelName == "InGame" || levelName == "Ship")
        {
            GameStates.SetCurrentStateTo(GAME_STATE.LOADING);
            StartCoroutine(loadingAsync(levelName));
            isGamePause = true;
        }
        else
        {
            StartCoroutine(loadingDelay(0, levelName));
            SceneManager.LoadScene(levelName);
        }
    }

    IEnumerator loadingAsync(string levelName)
    {
        // The Loading() handler creates LoadingScreen on the next Update. Without this wait, the
        // progress bar lookup below would hit a null screen.
        yield return new WaitUntil(() => LoadingScreen != null);
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        while (!operation.isDone)
        {
            // Unity reports load progress up to 0.9 before the scene activates, so dividing by 0.9
            // maps that range to a full bar: 0.45 shows as 0.5, and 0.9 as 1.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            // The progress bar is found by position: child 3 of the loading screen's first child
            // must be an Image whose fillAmount drives the bar.
            LoadingScreen.transform.GetChild(0).GetChild(3).GetComponent<Image>().fillAmount = progress;
            yield return null;
        }

        if (operation.isDone)
        {

            // With no wait, loadingDelay removes the loading screen and sets the state for the new
            // scene.
            StartCoroutine(loadingDelay(0, levelName));
        }
    }
    IEnumerator loadingDelay(float waitSec, string levelName)
    {
        yield return new WaitForSeconds(waitSec);
        // The loading screen is destroyed rather than hidden, so the next gameplay load builds a
        // new one.
        if (LoadingScreen != null)
        {
            Destroy(LoadingScreen);
            LoadingScreen = null;
        }
        // After a gameplay scene, the state becomes INGAME with isGamePause still set, so InGame()
        // does nothing until the flag is cleared. After the main menu, time is unfrozen and the
        // state becomes LEVELSELECTION when nextbuttonclicked was set, which is consumed here, or
        // MAINMENU otherwise.
        if (levelName != "MainMenu")
        {
            isGamePause = true;

            GameStates.SetCurrentStateTo(GAME_STATE.INGAME);
        }
        else
        {
            Time.timeScale=1;
           
            if (nextbuttonclicked)
            {
                nextbuttonclicked = false;
                
            
            GameStates.SetCurrentStateTo(GAME_STATE.LEVELSELECTION);
            }
            else
            {
                GameStates.SetCurrentStateTo(GAME_STATE.MAINMENU);
            }
        }
    }
    //##LOADING
    //=====================
    //##LEVEL SELECTION SCREEN

    private void LevelSelection()
    {
        // Waits for the MainMenu scene, then shows the screen, refreshes the coin label, disables
        // level buttons 1 to 5 and enables the unlocked ones.
        if (!callonce)
        {

            if (Application.loadedLevelName == "MainMenu")
            {

                setAllScreenDisable();
                callonce = true;
                LevelSelectionScreen.transform.localScale = Vector3.one;
                updateCoins(0);
                UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
                LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = false;
                LevelSelectionScreen.transform.GetChild(2).GetComponent<Button>().interactable = false;
                LevelSelectionScreen.transform.GetChild(3).GetComponent<Button>().interactable = false;
                LevelSelectionScreen.transform.GetChild(4).GetComponent<Button>().interactable = false;
                LevelSelectionScreen.transform.GetChild(5).GetComponent<Button>().interactable = false;


                // Children 1 to 5 are the level buttons, and "lockN" are the lock icons for levels
                // 2 to 5. Example: totalUnlockedLevels 3 enables buttons 1 to 3 and hides lock2
                // and lock3; a count of 5 or 6 enables all five.
                if (totalUnlockedLevels <= 1)
                {
                    LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = true;
                }
                else if (totalUnlockedLevels <= 2)
                {
                    LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(2).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.Find("lock2").gameObject.SetActive(false);
                }
                else if (totalUnlockedLevels <= 3)
                {
                    LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(2).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(3).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.Find("lock2").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock3").gameObject.SetActive(false);
                }
                else if (totalUnlockedLevels <= 4)
                {
                    LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(2).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(3).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(4).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.Find("lock2").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock3").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock4").gameObject.SetActive(false);
                }
                else if (totalUnlockedLevels <= 6)
                {
                    LevelSelectionScreen.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(2).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(3).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(4).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.GetChild(5).GetComponent<Button>().interactable = true;
                    LevelSelectionScreen.transform.Find("lock2").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock3").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock4").gameObject.SetActive(false);
                    LevelSelectionScreen.transform.Find("lock5").gameObject.SetActive(false);
                }
                // Children 10 to 14 belong to levels 1 to 5, and each is hidden once that level's
                // price has been paid.
                if (PlayersPrefCustomised.HasKey("level1spent"))
                {
                    LevelSelectionScreen.transform.GetChild(10).gameObject.SetActive(false);

                }
                if (PlayersPrefCustomised.HasKey("level2spent"))
                {
                    LevelSelectionScreen.transform.GetChild(11).gameObject.SetActive(false);

                }
                if (PlayersPrefCustomised.HasKey("level3spent"))
                {
                    LevelSelectionScreen.transform.GetChild(12).gameObject.SetActive(false);

                }
                if (PlayersPrefCustomised.HasKey("level4spent"))
                {
                    LevelSelectionScreen.transform.GetChild(13).gameObject.SetActive(false);

                }
                if (PlayersPrefCustomised.HasKey("level5spent"))
                {
                    LevelSelectionScreen.transform.GetChild(14).gameObject.SetActive(false);

                }
                for (int i = totalUnlockedLevels; i <= totalLevels; i++)
                {
                }

            }
        }
    }
    //##LEVEL SELECTION SCREEN
    //=============================================

    //========================================
    //##PAUSE MENU
    private void PauseMenu()
    {
        // Builds the pause screen from "PREFABS/pause" on first use and parents it under GUI with
        // its local layout kept. Sound effects are switched off through SoundIntegration as well
        // as through the listener volume.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            // Pausing freezes scaled time and silences all audio. Every resume path must restore
            // timeScale to 1, volume to 1 and the player's sound mode.
            Time.timeScale = 0;
            AudioListener.volume = 0;
            isGamePause = true;

            if (PauseScreen == null)
            {
                PauseScreen = GameObject.Instantiate(Resources.Load("PREFABS/pause") as GameObject);
            }
            SoundIntegration.GetInstance.setSoundMode(false);
            PauseScreen.transform.localScale = Vector3.one;
            PauseScreen.transform.SetParent(GUI.transform, false);
        }
    }
    //==========================
    //##CREDITS
    private void Credits()
    {
        // Restarts the credits animation from its first frame on layer 0 each time the screen
        // opens. The Animator is found at a fixed child path, so the prefab hierarchy must keep
        // that shape.
        if (!callonce)
        {

            setAllScreenDisable();
            callonce = true;
            CreditScreen.transform.localScale = Vector3.one;
            CreditScreen.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Animator>().Play("creditsnimation", 0, 0);
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##CREDITS
    //=========================================
    IEnumerator WaitSetting()
    {
        // Sets SETTINGS after a very short scaled-time wait, so the switch happens on a later
        // frame rather than inside the caller.
        yield return new WaitForSeconds(0.001f);
        GameStates.SetCurrentStateTo(GAME_STATE.SETTINGS);
    }
    //##SETTINGS
    private void Settings()
    {
        // Builds the settings screen from "PREFABS/settings" if needed, then makes each toggle
        // match the current state before showing it: the sign-in button, and the music and sound
        // icons, where child 1 means on and child 0 off.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            if (SettingScreen == null)
            {
                SettingScreen = GameObject.Instantiate(Resources.Load("PREFABS/settings") as GameObject);
            }
            if (GooglePlayIntegration.SharedInstance.isValidorNot())
            {
                SettingScreen.transform.Find("btn_gpg").GetChild(1).gameObject.SetActive(false);
                SettingScreen.transform.Find("btn_gpg").GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                SettingScreen.transform.Find("btn_gpg").GetChild(1).gameObject.SetActive(true);
                SettingScreen.transform.Find("btn_gpg").GetChild(0).gameObject.SetActive(false);
            }
            SettingScreen.transform.localScale = Vector3.one;
            SettingScreen.transform.SetParent(GUI.transform, false);
            if (musicStatus)
            {
                SettingScreen.transform.Find("musicbg").Find("btn_music").transform.GetChild(0).gameObject.SetActive(false);
                SettingScreen.transform.Find("musicbg").Find("btn_music").transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                SettingScreen.transform.Find("musicbg").Find("btn_music").transform.GetChild(0).gameObject.SetActive(true);
                SettingScreen.transform.Find("musicbg").Find("btn_music").transform.GetChild(1).gameObject.SetActive(false);
            }
            if (soundStatus)
            {
                SettingScreen.transform.Find("soundbg").Find("btn_sound").transform.GetChild(0).gameObject.SetActive(false);
                SettingScreen.transform.Find("soundbg").Find("btn_sound").transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                SettingScreen.transform.Find("soundbg").Find("btn_sound").transform.GetChild(0).gameObject.SetActive(true);
                SettingScreen.transform.Find("soundbg").Find("btn_sound").transform.GetChild(1).gameObject.SetActive(false);
            }
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##TUTORIAL
    private void Tutorial()
    {
    }
    //##TUTORIAL
    //==================================
    //##RATE US
    private void Rateus()
    {
        // Shows the rate screen, which must already be assigned, with its entry animation.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            RateScreen.transform.localScale = Vector3.one;
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##RATEUS
    //==============================
    //##EXIT
    private void Exit()
    {
        // Shows the exit prompt. btn_yes quits, while btn_no or the back key returns.
        if (!callonce)
        {
            setAllScreenDisable();
            callonce = true;
            ExitScreen.transform.localScale = Vector3.one;
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##EXIT
    //==========================
    //##UTILITIES
    public int systemMemory()
    {
        // Total system memory as reported by Unity, in megabytes.
        return SystemInfo.systemMemorySize;
    }
    //##UTILITIES
    //================================
    //##INAPP BILLING EVENTS
    private void InAppSuccessFailPopups()
    {
        // Reuses the purchase popup or instantiates PurchaseSuccessPrefab, then animates it by the
        // state's name. btn_purchaseok later destroys it and returns to the previous state.
        if (!callonce)
        {

            setAllScreenDisable();
            callonce = true;
            if (PurchaseSuccessFailPopup != null)
            {
                PurchaseSuccessFailPopup.transform.localScale = Vector3.one;
            }
            else
            {
                PurchaseSuccessFailPopup = GameObject.Instantiate(PurchaseSuccessPrefab);
            }

            if (isPurchaseSuccess)
            {
            }
            if (isPurchaseNotSuccess)
            {
            }
            UIAnimationManager.GetInstance.Itween(GameStates.currentState.ToString());
        }
    }
    //##INAPP BILLING EVENTS
    //============================
    //##SUCCESS FAIL EVENTS
    private void GameDecision()
    {

        // Runs once per entry to the result state: hides screens, schedules an interstitial,
        // submits the coin balance as a score, then either ends a bonus run with a popup or shows
        // the win or lose panel.
        if (!callonce)
        {
            setAllScreenDisable();
            // Started by name so that delaytoshowAd can stop itself by the same name.
            StartCoroutine("delaytoshowAd");
            GetInstance.isvideoadclicked = false;

            GooglePlayIntegration.SharedInstance.submitScoreComputer(playerCoins);
            callonce = true;

            // A bonus run freezes time and shows the coins collected instead of the result screen.
            // isBonusLevel is cleared so the next run is a normal one.
            if (isBonusLevel)
            {
                Time.timeScale=0;
                NativeFunctionalityIntegration.SharedInstance.showPopup("              Congratulations", " You got " + BikeContoller.GetInstance.currentcoins + " coins");
                isBonusLevel = false;

                return;
            }
            isGamePause = true;
            if (GameOverScreen == null)
            {
                GameOverScreen = GameObject.Instantiate(Resources.Load("PREFABS/gamedecision") as GameObject);
            
                GameOverScreen.transform.localScale = Vector3.one;
            }
            else
            {
                GameOverScreen.transform.localScale = Vector3.one;
            }
            // Win rewards use Unity's PlayerPrefs directly with the keys "alreadygivenN", so each
            // level pays out once. Example: the first win of level 3 adds 400 coins; a second win
            // adds nothing.
            if (isYouWin)
            {
                if (selectedLevelNo == 1)
                {
                    if (!PlayerPrefs.HasKey("alreadygiven1"))
                    {
                        PlayerPrefs.SetInt("alreadygiven1", 1);
                        updateCoins(level1Wincoins);
                    }
                }
                else if (selectedLevelNo == 2)
                {
                    if (!PlayerPrefs.HasKey("alreadygiven2"))
                    {
                        PlayerPrefs.SetInt("alreadygiven2", 2);
                        updateCoins(level2Wincoins);
                    }
                }
                else if (selectedLevelNo == 3)
                {
                    if (!PlayerPrefs.HasKey("alreadygiven3"))
                    {
                        PlayerPrefs.SetInt("alreadygiven3", 3);
                        updateCoins(level3Wincoins);
                    }
                }
                else if (selectedLevelNo == 4)
                {
                    if (!PlayerPrefs.HasKey("alreadygiven4"))
                    {
                        PlayerPrefs.SetInt("alreadygiven4", 4);
                        updateCoins(level4Wincoins);
                    }
                }
                else if (selectedLevelNo == 5)
                {
                    if (!PlayerPrefs.HasKey("alreadygiven5"))
                    {
                        PlayerPrefs.SetInt("alreadygiven5", 5);
                        updateCoins(level5Wincoins);
                    }
                }

                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("win", "win", selectedLevelNo + string.Empty);
                // The last level, 5, unlocks nothing further.
                if (selectedLevelNo >= 5)
                {
                }
                else
                {

                    // Example: winning level 3 with totalUnlockedLevels at 3 unlocks level 4.
                    nextLevelUnlocked();
                }
                // Child 0 of the result screen is the win panel and child 1 the lose panel. One is
                // scaled up and the other to zero, and the level number label is filled on the
                // visible one.
                GameOverScreen.transform.GetChild(0).transform.localScale = Vector3.one;
                GameOverScreen.transform.GetChild(1).transform.localScale = Vector3.zero;
                GameOverScreen.transform.GetChild(0).transform.Find("level no text/Text").GetComponent<Text>().text = "level " + GetInstance.selectedLevelNo;




            }
            else
            {
                FireBaseAnalyticsIntegration.SharedInstance.LogEvent("lose", "lose", selectedLevelNo + string.Empty);
                GameOverScreen.transform.GetChild(0).transform.localScale = Vector3.zero;
                GameOverScreen.transform.GetChild(1).transform.localScale = Vector3.one;
                GameOverScreen.transform.GetChild(1).transform.Find("level no text/Text").GetComponent<Text>().text = "level " + GetInstance.selectedLevelNo;

            }
        }
    }

    IEnumerator delaytoshowAd()
    {
        // A real-time wait, so the ad still appears while Time.timeScale is 0, as it is after a
        // bonus run.
        yield return new WaitForSecondsRealtime(1.5f);

        IronSourceIntegration.SharedInstance.ShowInterstitialButtonClicked();
        Debug.Log("delay to show ad");
        StopCoroutine("delaytoshowAd");
    }
    //##SUCCESS FAIL EVENTS
}
