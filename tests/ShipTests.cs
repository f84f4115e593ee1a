/*
 * xUnit tests that drive the Ship scene through a Host that runs text commands such as "tap",
 * "wait", "hit" and "move", each returning log text. They check game state, UI, PlayerPrefs and
 * scene objects. Play seeds PlayerPrefs, enters a level from the menu and returns the host. Every
 * test then issues commands through Run, which also appends their output to the shared log. Crash
 * is the shared way to drain a ship's health, and V3 compares vectors within a tolerance.
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// Command output since the last level was entered; tests search it for sound cues such as
    /// "play: MENU_BG_SOUND".
    /// </summary>
    string log = "";

    /// <summary>
    /// Starts a fresh game at the given unlocked level and taps into it; asserts the Ship scene is
    /// active and the state is INGAME before any test runs.
    /// </summary>
    Host Play(int level)
    {
        // Wiping prefs first keeps coins and unlocks from earlier tests out of the assertions made
        // on them later.
        PlayerPrefs.DeleteAll();
        // Rewarded videos start out available, so an emptied health bar offers the continue panel
        // unless a test turns this off.
        IronSource.VideoAvailableForTest = true;
        PlayerPrefs.SetInt("totalUnlockedLevels", level);
        // Level 4 starts with 600 coins and other levels with 200, so the win test can check that
        // coins stay at 200.
        PlayerPrefs.SetInt("playerCoins", level == 4 ? 600 : 200);
        var h = new Host();
        Run(h, "wait 3", "tap btn_play", "wait 1");
        // Run has already appended to log, but this assignment replaces it, so log keeps only the
        // output from the level tap onward, not the menu's.
        log = Run(h, "tap btn_level " + level, "wait 3");
        Assert.Equal("Ship", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        return h;
    }

    string Run(Host h, params string[] commands)
    {
        // Runs the commands in order and joins their outputs, so one string holds the whole
        // sequence's log.
        string s = string.Concat(commands.Select(h.Run));
        log += s;
        return s;
    }

    /// <summary>
    /// Finds an object by name or slash path through the host and returns its component of type T.
    /// </summary>
    static T Get<T>(Host h, string name) where T : Component => h.Find(name).GetComponent<T>();
    static string Clock(Host h) => Get<Text>(h, "Timer/Text").text;
    /// <summary>
    /// Current health is read from the x component of the health vector; full health is 100.
    /// </summary>
    static float Health(Host h, string ship) => Get<BoatValuesContainer>(h, ship).health.x;
    /// <summary>
    /// Child 0 of the game-over screen is the win panel and child 1 the lose panel; the shown one
    /// has scale one, the hidden one scale zero.
    /// </summary>
    static Transform Panel(int child) => GameManager.GetInstance.GameOverScreen.transform.GetChild(child);

    // Empties the ship's health by hits at full speed, each after the last one's maxTime.
    void Crash(Host h, string ship = "cruise")
    {
        // Holding the accelerator for 2.5 s first makes every hit land at speed; the loop stops
        // after 20 hits even if health never reaches zero.
        Run(h, "down btn_accelerator", "wait 2.5");
        for (int i = 0; i < 20 && Health(h, ship) > 0; i++) Run(h, "hit " + ship + " rock", "wait 2.1");
        Run(h, "up btn_accelerator", "wait 0.5");
    }

    [Fact]
    public void Level2SetsTheCruiseViewTutorialMusicAndCoins()
    {
        // In level 2 the cruise is played, so the ship object stays hidden and the cruise camera,
        // skybox and water colours apply, with the tutorial panel showing. Replaying from pause
        // hides the tutorial the second time.
        var h = Play(2);
        var c = BoatInGameController.GetInstance;
        Assert.False(c.ship.activeSelf);
        Assert.Equal(c.camSetting.camPosFor_cruise.position, c.camSetting.Cam.transform.localPosition);
        Assert.Same(c.skySetting.skyBoxForCruise, RenderSettings.skybox);
        Material water = c.waterSetting.water.GetComponent<Renderer>().material;
        Assert.Equal(c.waterSetting.ForCruise[0], water.GetColor("_BottomColor"));
        Assert.Equal(c.waterSetting.ForCruise[1], water.GetColor("_TopColor"));
        Assert.True(c.TutorialPannalForShip.activeSelf);
        Assert.Equal(800, Camera.main.farClipPlane);
        Assert.Contains("play: MENU_BG_SOUND", log);
        Assert.Equal("0", Get<Text>(h, "GUI/IngameMenu/txt_coins").text);
        Run(h, "tap btn_pause", "wait 0.5", "tap btn_replypause", "wait 3");
        Assert.False(BoatInGameController.GetInstance.TutorialPannalForShip.activeSelf);
    }

    [Fact]
    public void TimerCountsDownAndLosesTheLevelAtZero()
    {
        var h = Play(2);
        // The clock starts just under 8 minutes. After 470 s it reads 00:0x and the game is still
        // running; 10 s more reaches 00:00 and shows the lose panel.
        Assert.Matches("^07:5[0-9]$", Clock(h));
        Run(h, "wait 470");
        Assert.Matches("^00:0[0-9]$", Clock(h));
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Run(h, "wait 10");
        Assert.Equal("00:00", Clock(h));
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Assert.False(GameManager.GetInstance.isYouWin);
        Assert.Equal(Vector3.one, Panel(1).localScale);
        Assert.Equal(Vector3.zero, Panel(0).localScale);
    }

    [Fact]
    public void ControlsMoveTiltAndTrailTheShipAndTheDirectionBarMovesOn()
    {
        // A clip plane, pullback and turn count as passed only above the thresholds used here.
        var h = Play(2);
        Transform cruise = h.Find("cruise").transform, cam = h.Find("ShipCamera").transform;
        float still = cam.localPosition.magnitude;
        Run(h, "down btn_accelerator", "wait 2");
        var control = Get<BoatManager>(h, "cruise");
        Assert.True(control.speed > 0.9f);
        Assert.True(cruise.position.z > 10);
        Assert.Equal(cruise.position, h.Find("CameraManager").transform.position);
        Assert.True(cam.localPosition.magnitude > still + 30);
        // Smoke emission tracks speed: at speed 1 the minimum emission is 30.
        Assert.Equal(30 * control.speed, Get<EllipsoidParticleEmitter>(h, "cruise/Smoke/Emitter").minEmission, 3);
        Assert.NotEqual(Quaternion.identity, h.Find("cruise/Tilt/Bobble").transform.localRotation);
        // Dragging the wheel from (200,300) to (300,200) gives steering 0.45, so the tilt is 0.45
        // × 12 = 5.4 degrees and the yaw turns right.
        Run(h, "down SteeringWheel 200 300", "drag SteeringWheel 300 200", "wait 0.5");
        Assert.Equal(0.45f, control.steering, 3);
        Assert.Equal(0.45f * 12, h.Find("cruise/Tilt").transform.localEulerAngles.z, 2);
        Assert.True(cruise.eulerAngles.y > 1 && cruise.eulerAngles.y < 90);
        Run(h, "up SteeringWheel 300 200", "up btn_accelerator", "wait 3");
        Assert.Equal(0f, control.steering);
        Assert.Equal(0f, control.speed);
        Transform bar = h.Find("DirectionBar").transform, points = h.Find("WayPoints").transform;
        // The bar points at waypoint 0 at first and at waypoint 1 once the cruise is moved to (5,
        // 0, 290).
        Assert.Equal((points.GetChild(0).position - bar.position).normalized, bar.forward, new V3(1e-3f));
        Run(h, "move cruise 5 0 290", "wait 0.2");
        Assert.Equal((points.GetChild(1).position - bar.position).normalized, bar.forward, new V3(1e-3f));
    }

    [Fact]
    public void ReachingTheParkPointWinsRewardsUnlocksAndStopsTheTimer()
    {
        // Nearing the park point at z 1100 starts its animator, and touching it wins. The unlocked
        // level rises from 2 to 3 while coins stay 200, and the clock stops.
        var h = Play(2);
        var anim = Get<Animator>(h, "LastParkPoint");
        Assert.False(anim.enabled);
        Run(h, "move cruise 0 0 1100", "wait 0.2");
        Assert.True(anim.enabled);
        Run(h, "hit cruise LastParkPoint", "wait 1");
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Assert.True(GameManager.GetInstance.isYouWin);
        Assert.Equal(Vector3.one, Panel(0).localScale);
        Assert.Equal("level 2", Panel(0).Find("level no text/Text").GetComponent<Text>().text);
        Assert.Equal(200, PlayerPrefs.GetInt("playerCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalUnlockedLevels"));
        string clock = Clock(h);
        Run(h, "wait 3");
        Assert.Equal(clock, Clock(h));
    }

    [Fact]
    public void HitsDamageByImpactSpeedAndTheWatchedVideoContinues()
    {
        var h = Play(2);
        var bar = Get<Image>(h, "helthBar");
        Run(h, "down btn_accelerator", "wait 2.5", "hit cruise rock");
        // A hit after 2.5 s of acceleration takes dmgConst × 19 off health; with dmgConst 2 that
        // is 100 − 38 = 62 and a fill of 0.62.
        float dmg = Get<BoatLifeBar>(h, "cruise").dmgConst * 19;
        Assert.Equal(100 - dmg, Health(h, "cruise"), 2);
        Assert.Equal((100 - dmg) / 100, bar.fillAmount, 3);
        // A second hit 1 s later does no damage, while one 2.2 s after the first does.
        Run(h, "wait 1", "hit cruise rock");
        Assert.Equal(100 - dmg, Health(h, "cruise"), 2);
        Run(h, "wait 1.2", "hit cruise rock");
        Assert.Equal(100 - 2 * dmg, Health(h, "cruise"), 2);
        // Emptying health opens the video panel; watching restores health to 100 and a full bar,
        // and play resumes.
        Crash(h);
        var c = BoatInGameController.GetInstance;
        Assert.True(c.watchAdPannal.activeSelf);
        Run(h, "tap btn_watchaddcontinue", "wait 1");
        Assert.False(c.watchAdPannal.activeSelf);
        Assert.Equal(100f, Health(h, "cruise"));
        Assert.Equal(1f, bar.fillAmount);
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
    }

    [Fact]
    public void EmptyHealthLosesWhenDeclinedUnwatchableOrRepeated()
    {
        // Declining the video loses even if the park point is touched afterwards, and the unlock
        // stays at 2.
        var h = Play(2);
        Crash(h);
        Run(h, "tap btn_watchaddfailed", "wait 1", "hit cruise LastParkPoint", "wait 1");
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Assert.Equal(Vector3.one, Panel(1).localScale);
        Assert.False(GameManager.GetInstance.isYouWin);
        Assert.Equal(2, PlayerPrefs.GetInt("totalUnlockedLevels"));

        // Only one continue is offered: a second crash goes straight to the decision state with no
        // panel.
        h = Play(2);
        Crash(h);
        Run(h, "tap btn_watchaddcontinue", "wait 1");
        Crash(h);
        Assert.False(BoatInGameController.GetInstance.watchAdPannal.activeSelf);
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);

        h = Play(2);
        // With no video available the panel never opens and the crash loses at once; availability
        // is restored for later tests.
        IronSource.VideoAvailableForTest = false;
        Crash(h);
        IronSource.VideoAvailableForTest = true;
        Assert.False(BoatInGameController.GetInstance.watchAdPannal.activeSelf);
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Assert.False(GameManager.GetInstance.isYouWin);
    }

    [Fact]
    public void SpeedBoosterVideoRaisesTheCruiseUpToItsCap()
    {
        var h = Play(2);
        var stats = Get<BoatValuesContainer>(h, "cruise");
        float start = stats.maxMovementSpeed;
        // Each tap adds 100 to the cruise's top speed, and the third tap shows the cap of 2100
        // holding.
        Run(h, "tap WatchAdsIncressSpeed", "wait 0.5");
        Assert.Equal(start + 100, stats.maxMovementSpeed);
        Run(h, "tap WatchAdsIncressSpeed", "wait 0.5", "tap WatchAdsIncressSpeed", "wait 0.5");
        Assert.Equal(2100f, stats.maxMovementSpeed);
    }

    [Fact]
    public void CameraKeyCyclesTheViewsAndWraps()
    {
        var h = Play(2);
        var views = Get<SetCameraView>(h, "CameraManager").camViews;
        // Encodes each view's active flag as a digit, so "010" means only the second view is on.
        string Active() => string.Concat(views.Select(v => v.gameObject.activeSelf ? "1" : "0"));
        Assert.Equal("100", Active());
        // The C key and the camera button both step to the next view, and the third wraps back to
        // the first.
        Run(h, "key C");
        Assert.Equal("010", Active());
        Run(h, "tap btn_camera");
        Assert.Equal("001", Active());
        Run(h, "key C");
        Assert.Equal("100", Active());
    }

    [Fact]
    public void AiBoatFollowsItsWaypointsWrapsAndTurnsAwayFromRocks()
    {
        var h = Play(2);
        var ai = Get<BoatAI>(h, "AIBoat");
        Vector3 start = ai.transform.position;
        Run(h, "wait 1");
        Assert.True(ai.transform.position.z > start.z + 5);
        // The rock is placed 25 units ahead and 8 to the left of the AI boat. A positive
        // DeltaAngle after 0.2 s means it turned right, away from the rock.
        Vector3 r = ai.transform.TransformPoint(new Vector3(-8, 0, 25));
        // Invariant formatting keeps a dot as the decimal separator in the command text under any
        // culture.
        Run(h, FormattableString.Invariant($"move rock {r.x} 0 {r.z}"));
        float yaw = ai.transform.eulerAngles.y;
        Run(h, "wait 0.2");
        Assert.True(Mathf.DeltaAngle(yaw, ai.transform.eulerAngles.y) > 5);
        for (int i = 0; i < ai.wayPoint.childCount; i++)
        {
            Vector3 p = ai.wayPoint.GetChild(i).position;
            // Stopping 5 units short of waypoint i should set the target to the next one; with 4
            // points, reaching index 3 sets index 0.
            Run(h, FormattableString.Invariant($"move AIBoat {p.x} 0 {p.z - 5}"));
            Assert.Equal((i + 1) % ai.wayPoint.childCount, ai.currenTargetIndex);
        }
    }

    [Fact]
    public void PauseResumeReplayAndBackToTheMenu()
    {
        var h = Play(2);
        // Pausing sets timeScale to 0, so the clock reads the same after 2 s; resuming lets it
        // move again.
        Run(h, "tap btn_pause", "wait 0.5");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        Assert.Equal(0f, Time.timeScale);
        string clock = Clock(h);
        Run(h, "wait 2");
        Assert.Equal(clock, Clock(h));
        Run(h, "tap btn_resumepause", "wait 2");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.NotEqual(clock, Clock(h));
        Run(h, "key Escape", "wait 0.5");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        // Replay reloads the Ship scene with timeScale back at 1 and the clock reset to under 8
        // minutes.
        Run(h, "tap btn_replypause", "wait 3");
        Assert.Equal("Ship", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Matches("^07:5[0-9]$", Clock(h));
        // Pausing and resuming the app leaves the game in the pause menu rather than back in play.
        Run(h, "pause", "resume");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        // Escape first closes settings and stays paused; a second Escape resumes play. With sound
        // toggled, the next pause tap logs no click sound.
        Run(h, "wait 0.5", "tap btn_settings", "wait 0.5", "tap btn_sound", "key Escape");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        Run(h, "key Escape");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.DoesNotContain("BUTTON_CLICK_SOUND", Run(h, "wait 0.5", "tap btn_pause"));
        // Going to the main menu loads MainMenu, sets the MAINMENU state and clears the skybox.
        Run(h, "wait 0.5", "tap btn_mainmenu", "wait 3");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        Assert.Null(RenderSettings.skybox);
    }

    [Fact]
    public void Level4PlaysTheBoatWithItsViewMusicHealthParkPointAndBoosterCap()
    {
        // Level 4 plays the boat: the cruise is hidden, no tutorial shows, in-game music plays and
        // the clock starts under 12 minutes.
        var h = Play(4);
        var c = BoatInGameController.GetInstance;
        Assert.False(c.cruise.activeSelf);
        Assert.Equal(c.camSetting.camPosFor_boat.position, c.camSetting.Cam.transform.localPosition);
        Assert.Same(c.skySetting.skyBoxForBoat, RenderSettings.skybox);
        Assert.Equal(c.waterSetting.ForBoat[1], c.waterSetting.water.GetComponent<Renderer>().material.GetColor("_TopColor"));
        Assert.False(c.TutorialPannalForShip.activeSelf);
        Assert.Contains("play: INGAME_BG_SOUND", log);
        Assert.Matches("^11:5[0-9]$", Clock(h));
        var stats = Get<BoatValuesContainer>(h, "boat");
        // Nine taps reach 2400 and four more stop at 2700, the boat's cap.
        for (int i = 0; i < 9; i++) Run(h, "tap WatchAdsIncressSpeed", "wait 0.5");
        Assert.Equal(2400f, stats.maxMovementSpeed);
        for (int i = 0; i < 4; i++) Run(h, "tap WatchAdsIncressSpeed", "wait 0.5");
        Assert.Equal(2700f, stats.maxMovementSpeed);

        Transform boat = h.Find("boat").transform, cam = h.Find("ShipCamera").transform;
        float still = cam.localPosition.magnitude;
        Run(h, "down btn_accelerator", "wait 2");
        Assert.True(boat.position.z > 10);
        Assert.Equal(boat.position, h.Find("CameraManager").transform.position);
        Assert.True(cam.localPosition.magnitude > still + 30);
        Transform bar = h.Find("DirectionBar").transform;
        // The direction bar rides on the boat itself.
        Assert.Same(boat, bar.parent);
        Run(h, "wait 0.5", "hit boat rock");
        Assert.True(Get<Image>(h, "helthBar").fillAmount < 1);
        Crash(h, "boat");
        Assert.True(c.watchAdPannal.activeSelf);
        Run(h, "tap btn_watchaddcontinue", "wait 1");
        Assert.Equal(100f, Health(h, "boat"));
        Assert.Equal(1f, Get<Image>(h, "helthBar").fillAmount);
        Run(h, "move boat 0 0 1100", "wait 0.2");
        Assert.True(Get<Animator>(h, "LastParkPoint").enabled);
        Run(h, "hit boat LastParkPoint", "wait 1");
        Assert.True(GameManager.GetInstance.isYouWin);
        // Winning level 4 unlocks level 5.
        Assert.Equal(5, PlayerPrefs.GetInt("totalUnlockedLevels"));
    }

    /// <summary>
    /// Compares vectors as equal when their distance is under e. Every vector gets the same hash,
    /// so only Equals decides a match.
    /// </summary>
    class V3 : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        readonly float e;
        public V3(float e) { this.e = e; }
        public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < e;
        public int GetHashCode(Vector3 v) => 0;
    }
}
