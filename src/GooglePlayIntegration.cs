/*
 * Wraps Google Play Games sign-in, score reporting, achievement unlocks and the leaderboard and
 * achievement screens for a Unity scene, reached through a lazily found shared instance. Awake
 * activates the Play Games platform and sets the circle-mask inputs, then Start tries a silent
 * sign-in and loads twenty leaderboard icon textures. The PlayerPrefs key "forcecancel" links the
 * sign-in methods: a failed online sign-in or a logout sets it to 1, after which loginSilent stops
 * trying while login and the show methods still authenticate. Every public action does nothing
 * when the device is offline. A downloaded image can be cropped to a transparent-cornered circle
 * through loadTextre and CalculateTexture.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class GooglePlayIntegration : MonoBehaviour
{
    public string namaste_england_movie_game = "namaste-england-movie-game";
    public string ship_simulator_game = "ship-simulator-game";

    public string shipsimulatorgame = "shipsimulatorgame";
    public string simulatorgame = "simulatorgame";
    public string shipsimulator = "shipsimulator";
    public string googleplay = "googleplay";
    public string google_play = "google-play";
    public string android = "android";
    public string google_play_games = "google-play-games";
    public string truck_simulator = "truck-simulator";
    public string truck_simulator_games = "truck-simulator-games";
    public string namaste_england = "namaste-england";
    public string bus_simulator_games = "bus-simulator-games";
    public string boat_simulator = "boat-simulator";
    public string boat_simulator_games = "boat-simulator-games";
    public string boatsimulator = "boatsimulator";
    public Texture2D newTexture;
    public Texture2D playerTexture;

	/// <summary>
	/// Index 0 holds an empty string, so the CC1 to CC5 entries sit at indices 1 to 5.
	/// </summary>
	public string []leaderboardid = new string[]{string.Empty, 
												 "YOUR_LEADERBOARD_ID_CC1" /* CC1 */ , 
												 "YOUR_LEADERBOARD_ID_CC2" /* CC2 */ , 
												 "YOUR_LEADERBOARD_ID_CC3" /* CC3 */ , 
												 "YOUR_LEADERBOARD_ID_CC4" /* CC4 */ , 
												 "YOUR_LEADERBOARD_ID_CC5" /* CC5 */ 
	};

    private static GooglePlayIntegration _instance = null;
    /// <summary>
    /// The first access searches the scene for an active GooglePlayIntegration and caches it. If
    /// none exists it returns null, and later calls search again until one is found.
    /// </summary>
    public static GooglePlayIntegration SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GooglePlayIntegration)) as GooglePlayIntegration;
            }
            return _instance;
        }
    }

    public bool isFacebookLogin;

    public int h, w;
    public  float r, cx, cy;

    bool isCalledfromScoreUpdate;
    bool isAchivement1, isAchivement2, isAchivement3, isAchivement4;
    bool isAchivement5, isAchivement6, isAchivement7, isAchivement8;

    int score;

    string mStatus;

    void Awake()
    {
        // The key is only created when absent, so a cancel recorded in an earlier session survives
        // restarts.
        if (!PlayerPrefs.HasKey("forcecancel"))
        {
            PlayerPrefs.SetInt("forcecancel", 0);
        }
        // Activation runs in Awake so it comes before Start's sign-in. It makes Social.Active the
        // Play Games platform, which logout casts back to PlayGamesPlatform.
        PlayGamesPlatform.Activate();

        // These are CalculateTexture's inputs: a 96 by 96 output with a circle of radius 47.5
        // centred at (45, 47.3).
        r = 47.5f;
        cx = 45.0f;
        cy = 47.3f;

        h = 96;
        w = 96;
    }

    private static IUserProfile[] loadedUsers;
    private static IUserProfile[] loadedUsersWeekly;
    private static IUserProfile[] loadedUsersMonthly;
    public Texture2D[] playeremptyTextures;

    void Start()
    {

        loginSilent();
        playeremptyTextures = new Texture2D[20];

        // Loads leaderboardIcons/0 through 19 from Resources. A missing or non-texture asset
        // leaves null in that slot because of the as-cast.
        for (int i = 0; i < 20; i++)
        {
            playeremptyTextures[i] = Resources.Load("TEXTURES/leaderboardIcons/" + i) as Texture2D;
        }
    }

    public string username;

    public void loginSilent()
    {
        // Automatic sign-in is attempted only online and while forcecancel is still 0.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayerPrefs.GetInt("forcecancel") == 0)
        {
            if (Social.localUser.authenticated)
            {
                return;
            }
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    username = Social.localUser.userName;
                }
                else
                {
                    // Reachability is checked again in the callback, so a failure seen while the
                    // device is offline does not set forcecancel. Only a failure while online
                    // blocks later silent attempts.
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        PlayerPrefs.SetInt("forcecancel", 1);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Works like loginSilent but ignores forcecancel. Success does not reset the flag, so silent
    /// sign-in stays off afterwards.
    /// </summary>
    public void login()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            if (Social.localUser.authenticated)
            {
                return;
            }
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    username = Social.localUser.userName;
                }
                else
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        PlayerPrefs.SetInt("forcecancel", 1);
                    }
                }
            });
        }
    }

    public void logout()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            if (Social.localUser.authenticated)
            {
                // The flag is set before signing out so the silent sign-in in the next session's
                // Start is skipped.
                PlayerPrefs.SetInt("forcecancel", 1);
                (Social.Active as GooglePlayGames.PlayGamesPlatform).SignOut();
            }
        }
    }

    public bool isValidorNot()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// The score is dropped when the device is offline or signed out, because nothing is queued.
    /// The report's result is ignored.
    /// </summary>
    public void submitScoreComputer(int score)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                {
                });
            }
        }
        else
        {
        }
    }

    public void submitScoreMultiplayer(int score)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                {
                });
            }
        }
        else
        {
        }
    }

    public void UnlockAchievement(string achievement, float steps)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                // Progress of 100 fully unlocks the achievement, and steps is not used. The
                // callback adds 5 coins only when the report succeeds.
                Social.ReportProgress(achievement, 100.0f, (bool success) =>
                {
                    if (success)
                    {
                        GameManager.GetInstance.updateCoins(5);
                        NativeFunctionalityIntegration.SharedInstance.showToastMessage("You got 5 coins");
                    }
                });
            }
        }
    }

    /// <summary>
    /// If not signed in, this authenticates first and opens the screen only on success. It never
    /// checks or changes forcecancel.
    /// </summary>
    public void showLeaderboardComputer()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
                    }
                    else
                    {
                    }
                });
            }
        }
    }

    public void showLeaderboardMultiplayer()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                // Passing an id opens that single leaderboard instead of the general screen that
                // showLeaderboardComputer opens.
                GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    }
                    else
                    {
                    }
                });
            }
        }
    }

    public void showAchievements()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        // After a successful sign-in the repeated call takes the authenticated
                        // branch and opens the UI. It also checks reachability again.
                        showAchievements();
                    }
                    else
                    {
                    }
                });
            }
        }
    }

    public void afterLogin()
    {
    }

    public void afterloginfailed()
    {
    }

    public int score1;
    public int collectcoin;
    public int avoidObstacles;
    public int collectShield;
    public int useRocket;
    public int collecttimePowerup;
    public int savemecount;
    public int collectMagnet;

    /// <summary>
    /// Walks the output in row-major order with i = y * w + x. For w = 96, i = 200 gives y = 2 and
    /// x = 8. A pixel keeps the source colour at the same flat index when its squared distance from
    /// (cx, cy) is at most r squared, and otherwise it becomes transparent. For (0, 0) the squared
    /// distance is 2025 + 2237.29 = 4262.29, which exceeds 2256.25, so that corner is cleared. The
    /// source must hold at least h * w pixels in rows of width w for the colours to line up.
    /// </summary>
    Texture2D CalculateTexture(int h, int w, float r, float cx, float cy, Texture2D sourceTex)
    {
        Color[] screenColor = sourceTex.GetPixels(0, 0, sourceTex.width, sourceTex.height);

        Texture2D imageOutput = new Texture2D(h, w);

        for (int i = 0; i < h * w; ++i)
        {
            // i / w is already integer division, so the result is the row index without rounding.
            int y = Mathf.FloorToInt(i / w);
            int x = Mathf.FloorToInt(i - (y * w));
            if ((r * r) >= ((x - cx) * (x - cx) + (y - cy) * (y - cy)))
            {
                imageOutput.SetPixel(x, y, screenColor[i]);
            }
            else
            {
                imageOutput.SetPixel(x, y, Color.clear);
            }

        }
        // Apply uploads the SetPixel changes to the GPU, and without it the returned texture would
        // not show them.
        imageOutput.Apply();
        return imageOutput;

    }

    /// <summary>
    /// Must run through StartCoroutine. It waits for the download to finish, then keeps the raw
    /// image in newTexture and the circle-cropped copy in playerTexture.
    /// </summary>
    IEnumerator loadTextre(string url)
    {

        WWW www = new WWW(url);
        yield return www;

        newTexture = www.texture;

        playerTexture = CalculateTexture(h, w, r, cx, cy, newTexture);
    }

    void Update()
    {
    }
}
