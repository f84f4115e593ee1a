/*
 * Tests of the main menu scene and its screens. Each starts by clearing PlayerPrefs, creating a
 * Host and waiting five seconds to reach the main menu, then issues tap, key, wait and pause
 * commands. Assertions read GAME_STATE, scene names, saved keys such as playerCoins and
 * levelNspent, and the text in coin labels. Host.Run's returned log is searched for sounds,
 * alerts, links, store and sign-in messages. A fresh save holds 200 coins, which most coin checks
 * build on. Flags switched for a test are switched back in finally, and Capture reads
 * Engine.Output for calls made outside Run.
 */
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Same start-up as InGameTests.Level, stopping at the main menu.
    /// </summary>
    static Host Start()
    {
        PlayerPrefs.DeleteAll();
        Host h = new Host();
        h.Run("wait 5");
        return h;
    }

    static string Text(Host h, string path) { return h.Find(path).GetComponent<Text>().text; }

    static int Coins() { return PlayerPrefs.GetInt("playerCoins"); }

    [Fact]
    public void StartReachesMainMenuWithCoinsAndMusic()
    {
        PlayerPrefs.DeleteAll();
        Host h = new Host();
        string log = h.Run("wait 5");
        int mem = SystemInfo.systemMemorySize;
        // Above 3000 MB gives quality 3 and 2001 to 3000 gives 2; anything lower gives 0. For
        // example 2500 gives 2 and 2000 gives 0.
        int quality = mem > 3000 ? 3 : mem >= 2001 ? 2 : 0;
        Assert.Equal(quality, QualitySettings.GetQualityLevel());
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        Assert.Equal("200", Text(h, "MainMenuScreen/txt_coins"));
        AudioSource music = GameManager.GetInstance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("MENU_BG_SOUND", music.clip.name);
        Assert.Contains("play: MENU_BG_SOUND", log);
        // The state command reports the active scene and GAME_STATE.
        Assert.Contains("scene MainMenu, state MAINMENU", h.Run("state"));
    }

    [Fact]
    public void LevelSelectionUnlocksPaysOnceAndLoadsTheLevelScene()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("totalUnlockedLevels", 2);
        PlayerPrefs.SetInt("playerCoins", 250);
        PlayerPrefs.SetInt("level1spent", 1);
        Host h = new Host();
        h.Run("wait 5");
        h.Run("tap btn_play");
        Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
        Transform levels = h.Find("LevelSelectionScreen").transform;
        // Children 1 to 5 are the level buttons, and only those up to totalUnlockedLevels are
        // interactable. Lock icons follow the unlock count and price labels follow the levelNspent
        // keys, so price1 is hidden and price2 shown.
        for (int i = 1; i <= 5; i++) Assert.Equal(i <= 2, levels.GetChild(i).GetComponent<Button>().interactable);
        Assert.False(h.Find("LevelSelectionScreen/lock2").activeSelf);
        Assert.True(h.Find("LevelSelectionScreen/lock3").activeSelf);
        Assert.False(h.Find("LevelSelectionScreen/price1").activeSelf);
        Assert.True(h.Find("LevelSelectionScreen/price2").activeSelf);
        Assert.Equal("250", Text(h, "LevelSelectionScreen/txt_coins"));
        Assert.Contains("not interactable", h.Run("tap btn_level 3"));
        h.Run("wait 0.5");
        // Level 2 costs 200, so 250 becomes 50. The level is marked paid and the state becomes
        // LOADING. After loading the Ship scene, coins are still 50, so the price is charged once.
        h.Run("tap btn_level 2");
        Assert.Equal(50, Coins());
        Assert.Equal(1, PlayerPrefs.GetInt("level2spent"));
        Assert.Equal(GAME_STATE.LOADING, GameStates.currentState);
        h.Run("wait 1");
        Assert.Equal("Ship", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameManager.GetInstance.selectedLevelNo);
        Assert.Equal(50, Coins());
    }

    [Fact]
    public void LevelPricesAreChargedOnlyWhenUnpaidAndAffordable()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("totalUnlockedLevels", 3);
        PlayerPrefs.SetInt("playerCoins", 300);
        PlayerPrefs.SetInt("level1spent", 1);
        Host h = new Host();
        h.Run("wait 5");
        h.Run("tap btn_play");
        h.Run("wait 0.5");
        // With too few coins the alert is logged and nothing changes: coins, the level3spent key
        // and the state all stay as they were.
        Assert.Contains("alert:           Not Enough Coins", h.Run("tap btn_level 3"));
        Assert.Equal(300, Coins());
        Assert.False(PlayerPrefs.HasKey("level3spent"));
        Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
        h.Run("wait 0.5");
        // A level already marked paid loads without any charge.
        h.Run("tap btn_level 1");
        h.Run("wait 1");
        Assert.Equal(300, Coins());
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BonusButtonsLoadTheBonusRun()
    {
        Host h = Start();
        // The main menu's bonus button and level selection's bonus button both set isBonusLevel
        // and load InGame, and neither costs coins.
        h.Run("tap btn_bonuslevel");
        Assert.True(GameManager.GetInstance.isBonusLevel);
        h.Run("wait 1");
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.GetInstance.selectedLevelNo);
        h = Start();
        h.Run("tap btn_play");
        h.Run("wait 0.5");
        h.Run("tap btn_levelbonus");
        h.Run("wait 1");
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        Assert.True(GameManager.GetInstance.isBonusLevel);
        Assert.Equal(200, Coins());
    }

    [Fact]
    public void SettingsTogglesSignInAndHelp()
    {
        Host h = Start();
        h.Run("tap btn_settings");
        Assert.Equal(GAME_STATE.SETTINGS, GameStates.currentState);
        h.Run("wait 0.5");
        // Music off saves musicStatus 0, mutes GameManager's AudioSource and shows the off icon.
        h.Run("tap btn_music");
        Assert.Equal(0, PlayerPrefs.GetInt("musicStatus"));
        Assert.Equal(0f, GameManager.GetInstance.GetComponent<AudioSource>().volume);
        Assert.True(h.Find("settings(Clone)/musicbg/btn_music/off").activeSelf);
        h.Run("wait 0.5");
        // The tap that turns sound off still logs the click, and later taps such as btn_gpg log
        // none.
        Assert.Contains("play: BUTTON_CLICK_SOUND", h.Run("tap btn_sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundStatus"));
        Assert.True(h.Find("settings(Clone)/soundbg/btn_sound/off").activeSelf);
        h.Run("wait 0.5");
        // The first gpg tap here leaves the user signed out with the signedout icon, and the next
        // one signs in.
        Assert.DoesNotContain("BUTTON_CLICK_SOUND", h.Run("tap btn_gpg"));
        Assert.False(Social.localUser.authenticated);
        Assert.True(h.Find("settings(Clone)/btn_gpg/signedout").activeSelf);
        h.Run("wait 0.5");
        h.Run("tap btn_gpg");
        Assert.True(Social.localUser.authenticated);
        h.Run("wait 0.5");
        h.Run("tap btn_help");
        Assert.Equal(GAME_STATE.HELP, GameStates.currentState);
        h.Run("wait 0.5");
        // The arrows swap help pages, closing help returns to SETTINGS and back returns to
        // MAINMENU.
        h.Run("tap btn_right");
        Assert.True(h.Find("help(Clone)/help2").activeSelf);
        Assert.False(h.Find("help(Clone)/help1").activeSelf);
        h.Run("wait 0.5");
        h.Run("tap btn_left");
        Assert.True(h.Find("help(Clone)/help1").activeSelf);
        h.Run("wait 0.5");
        h.Run("tap btn_helpclose");
        Assert.Equal(GAME_STATE.SETTINGS, GameStates.currentState);
        h.Run("wait 0.5");
        h.Run("tap btn_back");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
    }

    [Fact]
    public void CreditsAchievementsLinksShareAndLeaderboard()
    {
        Host h = Start();
        h.Run("tap btn_credit");
        Assert.Equal(GAME_STATE.CREDITS, GameStates.currentState);
        Assert.Equal(Vector3.one, h.Find("CreditScreen").transform.localScale);
        // Escape leaves credits for the main menu.
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        h.Run("wait 0.5");
        h.Run("tap btn_achivement");
        Assert.Equal(GAME_STATE.ACHIEVEMENT, GameStates.currentState);
        Assert.Equal(Vector3.one, h.Find("AchievementScreen").transform.localScale);
        h.Run("wait 0.5");
        h.Run("tap btn_home");
        h.Run("wait 2");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        // Rate us, privacy policy and share each log what they open.
        Assert.Contains("play.google.com/store/apps/details", h.Run("tap btn_rateus"));
        h.Run("wait 0.5");
        Assert.Contains("privacy-policy", h.Run("tap btn_privacypolicy"));
        h.Run("wait 0.5");
        Assert.Contains("share: ", h.Run("tap btn_share"));
        h.Run("wait 0.5");
        // Logging out first makes the leaderboard tap sign in before it shows the leaderboards.
        GooglePlayIntegration.SharedInstance.logout();
        string log = h.Run("tap btn_leaderboard");
        Assert.True(log.IndexOf("gpg: sign in ok") < log.IndexOf("gpg: leaderboards"));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void ShopChargesNothingUnpaidAndGrantsStoreVideo()
    {
        Host h = Start();
        h.Run("tap btn_shop");
        Assert.Equal(GAME_STATE.SHOP, GameStates.currentState);
        Assert.Equal("200", Text(h, "shop(Clone)/txt_coins"));
        h.Run("wait 0.5");
        // An unpaid purchase logs the failure and a toast and adds no coins.
        string log = h.Run("tap btn_500coins");
        Assert.Contains("billing: purchase coins_500 -> unpaid", log);
        Assert.Contains("toast: Purchase failed", log);
        Assert.Equal(200, Coins());
        h.Run("wait 0.5");
        // The store video grants 50: 200 becomes 250, and the shop label updates.
        h.Run("tap btn_watchvideostore");
        h.Run("wait 0.5");
        Assert.Equal(250, Coins());
        Assert.Equal("250", Text(h, "shop(Clone)/txt_coins"));
        h.Run("tap btn_back");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
    }

    [Fact]
    public void ShopPaidPurchaseAddsItsCoins()
    {
        Host h = Start();
        h.Run("tap btn_shop");
        h.Run("wait 0.5");
        // BillingStore is set to pay only for this tap and reset even if the tap throws.
        BillingStore.SetPaysForTest(true);
        try { h.Run("tap btn_1000coins"); }
        finally { BillingStore.SetPaysForTest(false); }
        // 1000 bought on top of the fresh 200.
        Assert.Equal(1200, Coins());
    }

    [Fact]
    public void WatchVideoAndYoutubeRewards()
    {
        Host h = Start();
        // Watching the main menu video grants 50, so 200 becomes 250.
        h.Run("tap btn_watchvideo");
        h.Run("wait 0.5");
        Assert.Equal(250, Coins());
        Assert.Equal("250", Text(h, "MainMenuScreen/txt_coins"));
        // The first YouTube tap opens the link, pays 10 and hides the reward mark. An immediate
        // second tap opens nothing. After half a second the link opens again, but with no further
        // reward.
        string log = h.Run("tap btn_youtube");
        Assert.Contains("youtube.com", log);
        Assert.Equal(260, Coins());
        Assert.False(h.Find("btn_youtube/reward").activeSelf);
        Assert.DoesNotContain("youtube.com", h.Run("tap btn_youtube"));
        h.Run("wait 0.5");
        Assert.Contains("youtube.com", h.Run("tap btn_youtube"));
        Assert.Equal(260, Coins());
        h.Run("wait 0.5");
        h.Run("tap btn_play");
        h.Run("wait 0.5");
        // The level selection video grants another 50: 260 becomes 310.
        h.Run("tap btn_videolevel");
        h.Run("wait 0.5");
        Assert.Equal(310, Coins());
        Assert.Equal("310", Text(h, "LevelSelectionScreen/txt_coins"));
    }

    [Fact]
    public void BackKeyStepsBackAndExitQuits()
    {
        Host h = Start();
        h.Run("tap btn_play");
        // Escape goes from level selection to the main menu, and from there to EXIT with the exit
        // screen.
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.EXIT, GameStates.currentState);
        h.Run("wait 0.5");
        Assert.Equal(Vector3.one, h.Find("ExitScreen").transform.localScale);
        h.Run("tap btn_no");
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        h.Run("wait 0.5");
        // The exit button only opens the exit screen, and only yes requests the quit.
        h.Run("tap btn_exit");
        h.Run("wait 0.5");
        Assert.False(Engine.QuitRequested);
        h.Run("tap btn_yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MainMenuControllerShowsOnePanelAtATime()
    {
        Host h = Start();
        string[] panels = { "loadingPannal", "MainMenuPannal", "LevelSelectionPannal", "SettingPannal", "ExitPannal" };
        // Asserts that each listed panel is active exactly when it is the named one.
        System.Action<string> only = p => { foreach (string n in panels) Assert.Equal(n == p, h.Find("MenuPanels/" + n).activeSelf); };
        only("MainMenuPannal");
        h.Run("key Escape");
        only("ExitPannal");
        h.Run("key Escape");
        only("MainMenuPannal");
        // Opening level selection resets the scrollbar from 0.7 to 0.
        h.Find("LevelScroll/Scrollbar").GetComponent<Scrollbar>().value = 0.7f;
        h.Run("tap PlayButton");
        only("LevelSelectionPannal");
        Assert.Equal(0f, h.Find("LevelScroll/Scrollbar").GetComponent<Scrollbar>().value);
        // Invoking the button's onClick directly, outside Host, shows the loading panel and loads
        // InGame within 0.1 seconds.
        h.Find("LevelButton").GetComponent<Button>().onClick.Invoke();
        only("loadingPannal");
        h.Run("wait 0.1");
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScoreAndPrefsRules()
    {
        Host h = Start();
        ScoreManager s = ScoreManager.GetInstance;
        s.UpdateScore(30);
        // With no stored high score the score of 30 is saved, and a stored 40 is left alone.
        s.UpdateHighScore();
        Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
        PlayerPrefs.SetInt("HighScore", 40);
        s.UpdateHighScore();
        Assert.Equal(40, PlayerPrefs.GetInt("HighScore"));
        s.UpdateScore(5);
        s.UpdateHighScore();
        Assert.Equal(35, PlayerPrefs.GetInt("HighScore"));
        PlayerPrefs.SetInt("playerCoins", 500);
        // The expected values fit a running total from the starting 200: 300 leaves the stored 500
        // alone, while 1300 replaces it.
        s.UpdateCoins(100);
        s.SavePlayerCoins();
        Assert.Equal(500, Coins());
        s.UpdateCoins(1000);
        s.SavePlayerCoins();
        Assert.Equal(1300, Coins());
        // Reading a missing key writes its default, so a later default of 9 is ignored and 7 is
        // returned.
        Assert.Equal(7, PlayersPrefCustomised.GetInt("fresh", 7));
        Assert.Equal(7, PlayerPrefs.GetInt("fresh"));
        Assert.Equal(7, PlayersPrefCustomised.GetInt("fresh", 9));
        // GetBool on a missing key returns the default and creates the key.
        Assert.False(PlayersPrefCustomised.GetBool("flag", false));
        Assert.True(PlayerPrefs.HasKey("flag"));
        Assert.True(GooglePlayGames.BasicApi.CommonTypesUtil.StatusIsSuccess(GooglePlayGames.BasicApi.ResponseStatus.Success));
        Assert.False(GooglePlayGames.BasicApi.CommonTypesUtil.StatusIsSuccess(GooglePlayGames.BasicApi.ResponseStatus.Timeout));
    }

    [Fact]
    public void ApplicationStateAndIntegrations()
    {
        Host h = Start();
        HandleApplicationState app = GameManager.GetInstance.GetComponent<HandleApplicationState>();
        // Spaces and hyphens are removed: " ab-cd-ef " becomes "abcdef".
        app.setVendorId(" ab-cd-ef ");
        Assert.Equal("abcdef", HandleApplicationState.VendorId);
        GameStates.SetCurrentStateTo(GAME_STATE.INGAME);
        GameManager.GetInstance.isvideoadclicked = true;
        // While isvideoadclicked is set, the pause command leaves the game INGAME, and once it is
        // cleared pause opens PAUSEMENU.
        h.Run("pause");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        GameManager.GetInstance.isvideoadclicked = false;
        h.Run("pause");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        Transform t = h.Find("MainMenuScreen").transform;
        // playSound puts the clip on the given transform's AudioSource, and StopSound stops it.
        // With soundStatus off, the click sound does not play.
        SoundIntegration.playSound(SOUND_CLIP.INGAME_BG_SOUND, t, true);
        Assert.Equal("INGAME_BG_SOUND", t.GetComponent<AudioSource>().clip.name);
        SoundIntegration.StopSound(SOUND_CLIP.INGAME_BG_SOUND, t);
        Assert.False(t.GetComponent<AudioSource>().isPlaying);
        GameManager.GetInstance.soundStatus = false;
        SoundIntegration.playSound(SOUND_CLIP.BUTTON_CLICK_SOUND, t);
        Assert.False(t.GetComponent<AudioSource>().isPlaying);
        GooglePlayIntegration g = GooglePlayIntegration.SharedInstance;
        // logout saves forcecancel 1, and showAchievements then signs in before showing
        // achievements.
        g.logout();
        Assert.Equal(1, PlayerPrefs.GetInt("forcecancel"));
        string log = Capture(() => g.showAchievements());
        Assert.True(log.IndexOf("gpg: sign in ok") >= 0 && log.IndexOf("gpg: sign in ok") < log.IndexOf("gpg: achievements"));
        Assert.Contains("gpg: score 77", Capture(() => g.submitScoreMultiplayer(77)));
    }

    static string Capture(System.Action a)
    {
        // Clearing first means the returned text holds only what the action wrote.
        Engine.Output.Clear();
        a();
        return Engine.Output.ToString();
    }
}
