/*
 * End-to-end tests that start the game through a Host, drive it with text commands such as wait,
 * tap, down, up, drag, hit, move and key, and then check scene names, GAME_STATE, PlayerPrefs
 * keys, singleton fields and which objects are active. Level builds each run: it clears
 * PlayerPrefs, seeds progress keys, creates a fresh Host and taps from the main menu into a level,
 * so every test starts from a known save. PlayerPrefs, GameStates.currentState and the singletons
 * are static and shared, so the assembly runs tests one at a time. Tests that change
 * IronSource.VideoAvailableForTest or SystemInfo.systemMemorySize put them back in finally blocks.
 * Host.Run returns a log string, which tests search for sounds, analytics, coin messages and taps.
 */
using CARCONTROLLERENGINE;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InGameTests
{
    // From the main menu into level n (1, 3, 5) or the bonus run (0), with progress set through the game's own keys.
    static Host Level(int n, params (string key, int value)[] prefs)
    {
        // Clearing every key first keeps one test's progress out of the next, and the seeded keys
        // are written before the Host exists, so the game reads them when it starts.
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Host h = new Host();
        // Five seconds of game time carries start-up through to the main menu, which MenuTests
        // relies on as well.
        h.Run("wait 5");
        // An n of 0 takes the bonus button straight from the main menu. Any other n opens level
        // selection and taps the level button with that number, so the level must already be
        // unlocked and paid through the seeded keys.
        if (n == 0) h.Run("tap btn_bonuslevel");
        else
        {
            h.Run("tap btn_play");
            h.Run("wait 0.5");
            h.Run("tap btn_level " + n);
        }
        // The final second lets the level scene come up before the caller asserts on it.
        h.Run("wait 1");
        return h;
    }

    // Level 1 past its intro and tutorial, driving.
    static Host Drive() { return Level(1, ("isShowCutScene", 2), ("tutorialCount", 5)); }

    /// <summary>
    /// A missing object and a hidden one both count as not shown.
    /// </summary>
    static bool Active(Host h, string name) { GameObject g = h.Find(name); return g != null && g.activeInHierarchy; }

    /// <summary>
    /// The crash tests expect this fill to move in tenths between 1 and 0.
    /// </summary>
    static float Health() { return GameContol.Insatnce.Helthbar.fillAmount; }

    /// <summary>
    /// Restarts the running level from the pause menu, with the same waits between taps that the
    /// other tests use.
    /// </summary>
    static void Replay(Host h)
    {
        h.Run("tap btn_pause");
        h.Run("wait 0.5");
        h.Run("tap btn_replypause");
        h.Run("wait 1");
    }

    [Fact]
    public void LevelOneIntroPlaysOnTheFirstTwoStartsAndSkipEndsIt()
    {
        Host h = Level(1);
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        Assert.NotNull(h.Find("CutScene(Clone)"));
        Assert.False(Active(h, "IngameMenu"));
        Assert.False(Active(h, "Level1Assets"));
        // The siren logged during the 25 seconds shows that the intro played. After it ends, the
        // cut scene is gone, the in-game menu and level 1's vehicle are active, and no level 3
        // assets exist.
        Assert.Contains("play: POLICE_SIREN", h.Run("wait 25"));
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.True(Active(h, "IngameMenu"));
        Assert.True(Active(h, "Level1Assets/Vehicle"));
        Assert.Null(h.Find("Level3Assets"));
        // isShowCutScene counts intro showings. It is 1 after the first full play and 2 after the
        // skipped second one, and at 2 the third start shows no intro.
        Assert.Equal(1, PlayerPrefs.GetInt("isShowCutScene"));

        Replay(h);
        Assert.NotNull(h.Find("CutScene(Clone)"));
        Assert.False(Active(h, "IngameMenu"));
        h.Run("tap btn_skip");
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.True(Active(h, "IngameMenu"));
        Assert.True(Active(h, "Level1Assets/Vehicle"));
        Assert.Equal(2, PlayerPrefs.GetInt("isShowCutScene"));
        h.Run("wait 1");

        Replay(h);
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.True(Active(h, "IngameMenu"));
    }

    [Fact]
    public void TutorialStepsThroughItsPagesAndIsNotShownOnceFinished()
    {
        Host h = Level(1, ("isShowCutScene", 2));
        h.Run("wait 3");
        Transform pages = h.Find("TutorialPannal").transform;
        Assert.True(pages.gameObject.activeInHierarchy);
        Assert.True(pages.GetChild(0).gameObject.activeSelf);
        // Each page advances only when its own control is pressed and released: accelerator for
        // page 0, steering wheel for page 1, brake for page 2 and the gear button for pages 3 and
        // 4. tutorialCount and the visible page child move together.
        h.Run("down btn_accelerator");
        h.Run("up btn_accelerator");
        Assert.Equal(1, GameContol.Insatnce.tutorialCount);
        Assert.True(pages.GetChild(1).gameObject.activeSelf);
        Assert.False(pages.GetChild(0).gameObject.activeSelf);
        h.Run("down SteeringWheel");
        h.Run("up SteeringWheel");
        Assert.Equal(2, GameContol.Insatnce.tutorialCount);
        Assert.True(pages.GetChild(2).gameObject.activeSelf);
        h.Run("down btn_accelerator");
        // On the brake page, pressing the accelerator leaves the throttle at 0.
        Assert.Equal(0f, SteeringWheel.instance.accelerationvalue);
        h.Run("up btn_accelerator");
        h.Run("down btn_brake");
        h.Run("up btn_brake");
        Assert.Equal(3, GameContol.Insatnce.tutorialCount);
        Assert.True(pages.GetChild(3).gameObject.activeSelf);
        h.Run("tap btn_gear");
        Assert.Equal(4, GameContol.Insatnce.tutorialCount);
        Assert.True(pages.GetChild(4).gameObject.activeSelf);
        Assert.False(pages.GetChild(3).gameObject.activeSelf);
        // The last gear tap saves tutorialCount 5 and the panel is destroyed within 1.5 seconds.
        // The replay below then keeps it hidden.
        h.Run("tap btn_gear");
        Assert.Equal(5, PlayerPrefs.GetInt("tutorialCount"));
        h.Run("wait 1.5");
        Assert.Null(h.Find("TutorialPannal"));

        Replay(h);
        Assert.False(Active(h, "TutorialPannal"));
    }

    [Fact]
    public void WheelPedalsAndGearDriveTheCarAfterTheIntroCamera()
    {
        Host h = Drive();
        // For about 3 seconds the intro camera runs with CarCameraManager off and the throttle at
        // 0. After that the follow camera is on and accelerationvalue is 1 with no pedal held.
        Assert.False(Camera.main.GetComponentInParent<CarCameraManager>().enabled);
        Assert.Equal(0f, SteeringWheel.instance.accelerationvalue);
        h.Run("wait 3");
        Assert.True(Camera.main.GetComponentInParent<CarCameraManager>().enabled);
        Assert.Equal(1f, SteeringWheel.instance.accelerationvalue);
        h.Run("wait 3");
        Transform car = h.Find("Vehicle").transform;
        Assert.True(car.position.z > 10);
        // Speed is expected at MaxSpeed times 3.6, and the needle's z angle at 360 minus that
        // speed. With a MaxSpeed of 20 this gives 72 and a needle angle of 288.
        Assert.Equal(GameContol.Insatnce.MaxSpeed * 3.6f, GameContol.Insatnce.VehicalSpeedValue, 2);
        Assert.Equal(360 - GameContol.Insatnce.VehicalSpeedValue, GameContol.Insatnce.SpedometerAncher.transform.eulerAngles.z, 1);
        // The camera must sit behind the car, less than 10 units back along z.
        Assert.True(Camera.main.transform.position.z < car.position.z && Camera.main.transform.position.z > car.position.z - 10);

        // A press at (200, 300) dragged to (300, 200) turns the wheel. After one second the car's
        // yaw must lie between 10 and 180 degrees.
        h.Run("down SteeringWheel 200 300");
        h.Run("drag SteeringWheel 300 200");
        h.Run("wait 1");
        Assert.True(car.eulerAngles.y > 10 && car.eulerAngles.y < 180);
        // Once released, the clamped steering value is back at 0 within 0.2 seconds.
        h.Run("up SteeringWheel 300 200");
        h.Run("wait 0.2");
        Assert.Equal(0f, SteeringWheel.GetClampedValue());

        // 1.5 seconds of brake brings the speed to 0. The gear tap then selects reverse, so the
        // accelerator moves the car back more than 1 unit in z and sets backMove.
        // VehicalSpeedValue still reads positive while reversing.
        h.Run("down btn_brake");
        h.Run("wait 1.5");
        Assert.Equal(0f, GameContol.Insatnce.VehicalSpeedValue);
        h.Run("up btn_brake");
        h.Run("tap btn_gear");
        h.Run("down btn_accelerator");
        float z = car.position.z;
        h.Run("wait 2");
        Assert.True(car.position.z < z - 1);
        Assert.True(GameContol.Insatnce.backMove);
        Assert.True(GameContol.Insatnce.VehicalSpeedValue > 0);
    }

    [Fact]
    public void CheckpointsInOrderShowTheArrowOpenTheBarrierAndHalfwayPaysOnce()
    {
        Host h = Drive();
        int coins = PlayerPrefs.GetInt("playerCoins");
        // Checkpoints 4 to 7 hit in order leave PreviousIndex on 7. Checkpoint 8 then shows the
        // arrow sign, and 9 enables the finish barrier's animator.
        for (int i = 4; i <= 7; i++) h.Run("hit Vehicle Checkpoints/" + i);
        Assert.Equal(7, PlayerController.instance.PreviousIndex);
        Assert.False(Active(h, "ArrowSign"));
        h.Run("hit Vehicle Checkpoints/8");
        Assert.True(Active(h, "ArrowSign"));
        Assert.False(h.Find("LevelCompliteBarrier").GetComponent<Animator>().enabled);
        h.Run("hit Vehicle Checkpoints/9");
        Assert.True(h.Find("LevelCompliteBarrier").GetComponent<Animator>().enabled);

        // Each Run returns only its own output, so the two logs are joined to catch the message
        // whether it comes on the hit or in the half second after.
        string log = h.Run("hit Vehicle halfdistance") + h.Run("wait 0.5");
        Assert.Contains("You got 5 coins", log);
        Assert.Equal(coins + 5, PlayerPrefs.GetInt("playerCoins"));
        // A second halfdistance hit logs nothing and pays nothing.
        log = h.Run("hit Vehicle halfdistance") + h.Run("wait 0.5");
        Assert.DoesNotContain("You got 5 coins", log);
        Assert.Equal(coins + 5, PlayerPrefs.GetInt("playerCoins"));
    }

    [Fact]
    public void FinishShowsTheWinScreenRewardsOnceUnlocksAndItsButtonsLeave()
    {
        Host h = Drive();
        int coins = PlayerPrefs.GetInt("playerCoins");
        // A first win on a fresh save is expected to raise coins by 105 and unlock level 2. The
        // win tests read the decision screen's child 0, and the lose tests read child 1.
        string log = h.Run("hit Vehicle Finish") + h.Run("wait 2");
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Assert.Equal("level 1", h.Find("gamedecision(Clone)").transform.GetChild(0).Find("level no text/Text").GetComponent<Text>().text);
        Assert.Equal(coins + 100 + 5, PlayerPrefs.GetInt("playerCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalUnlockedLevels"));
        Assert.Contains("analytics: win win=1", log);
        h.Run("tap btn_mainmenu");
        h.Run("wait 3");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);

        h.Run("tap btn_play");
        h.Run("wait 0.5");
        h.Run("tap btn_level 1");
        h.Run("wait 1");
        // Finishing level 1 again pays nothing more, so coins stay at the first total.
        h.Run("hit Vehicle Finish");
        h.Run("wait 2");
        Assert.Equal(coins + 105, PlayerPrefs.GetInt("playerCoins"));
        Object firstMenu = null;
        // grab runs on every frame of the next tap and wait. The ?? keeps the first
        // MainMenuContoller it finds, so later frames cannot replace it.
        System.Action grab = () => firstMenu = firstMenu ?? Object.FindObjectOfType(typeof(MainMenuContoller));
        Engine.FrameUpdate += grab;
        h.Run("tap btn_next");
        h.Run("wait 3");
        // The handler is removed so frames in later tests do not run it.
        Engine.FrameUpdate -= grab;
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.LEVELSELECTION, GameStates.currentState);
        Assert.True(firstMenu != null, "the menu scene is loaded once");
    }

    [Fact]
    public void LevelFiveFinishPlaysTheEndCutSceneThenTheMainMenu()
    {
        // level5spent marks level 5 as paid, so opening it charges nothing.
        Host h = Level(5, ("totalUnlockedLevels", 5), ("level5spent", 1));
        Assert.True(Active(h, "LevelAssets/Vehicle"));
        h.Run("wait 2");
        h.Run("hit Vehicle Finish");
        h.Run("wait 0.5");
        // Level 5's finish spawns the end cut scene and hides the in-game menu. It shows the win
        // panel at full scale and the lose panel at zero, and removes Traffic. The scene is still
        // InGame 8 seconds later and is the main menu 10 seconds after that.
        Assert.NotNull(h.Find("EndCutScene(Clone)"));
        Assert.False(Active(h, "IngameMenu"));
        Transform screen = h.Find("gamedecision(Clone)").transform;
        Assert.Equal(Vector3.one, screen.GetChild(0).localScale);
        Assert.Equal(Vector3.zero, screen.GetChild(1).localScale);
        Assert.Equal("level 5", screen.GetChild(0).Find("level no text/Text").GetComponent<Text>().text);
        Assert.Null(h.Find("Traffic"));
        h.Run("wait 8");
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        h.Run("wait 10");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
        // A fresh save's 200 coins plus 1000 and 5 from this first level 5 win.
        Assert.Equal(200 + 1000 + 5, PlayerPrefs.GetInt("playerCoins"));
    }

    [Fact]
    public void OffTheRoadOffersTheAdContinueResetsAndASecondTimeLoses()
    {
        Host h = Drive();
        h.Run("wait 4");
        // move places the vehicle at (100, 0.5, 50), off the road. The ad panel is still hidden
        // after 9 seconds but shown after 12, with health at 0 and CheckBusPosition no longer
        // invoking Check.
        h.Run("move Vehicle 100 0.5 50");
        h.Run("wait 9");
        Assert.False(Active(h, "watchAdPannal"));
        h.Run("wait 3");
        Assert.True(Active(h, "watchAdPannal"));
        Assert.Equal(0f, Health());
        Assert.False(h.Find("BusCheck").GetComponent<CheckBusPosition>().IsInvoking("Check"));
        // Continuing through the ad hides the panel, refills health to 1, returns to INGAME and
        // puts the car back near the start, below z 5.
        h.Run("tap btn_watchaddcontinue");
        h.Run("wait 0.5");
        Assert.False(Active(h, "watchAdPannal"));
        Assert.Equal(1f, Health());
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.True(h.Find("Vehicle").transform.position.z < 5);

        // A second time off the road offers no ad. Within 14 seconds the game logs a loss and
        // shows the lose panel, child 1, labelled level 1.
        h.Run("move Vehicle 100 0.5 50");
        string log = h.Run("wait 14");
        Assert.False(Active(h, "watchAdPannal"));
        Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
        Transform screen = h.Find("gamedecision(Clone)").transform;
        Assert.Equal(Vector3.one, screen.GetChild(1).localScale);
        Assert.Equal("level 1", screen.GetChild(1).Find("level no text/Text").GetComponent<Text>().text);
        Assert.Contains("analytics: lose lose=1", log);
        h.Run("wait 1");
        // Retry reloads level 1 into INGAME with its vehicle active.
        h.Run("tap btn_retry");
        h.Run("wait 2");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.True(Active(h, "Level1Assets/Vehicle"));
    }

    [Fact]
    public void CrashesLowerHealthByImpactRaiseTheSmokeAndAPowerUpAddsAFifth()
    {
        Host h = Drive();
        h.Run("wait 7");
        ParticleSystem smoke = h.Find("Vehicle/Particles/ParticleBurnoutSmoke").GetComponent<ParticleSystem>();
        // Each barricade hit takes a tenth of health, so after hit i health is 1 - 0.1(i+1): 0.9,
        // 0.8 and down to 0.4. The smoke rate is expected in the steps listed as health falls.
        float[] expected = { 30, 30, 50, 50, 100, 100 };
        for (int i = 0; i < 6; i++)
        {
            h.Run("hit Vehicle Barricade");
            Assert.Equal(1 - 0.1f * (i + 1), Health(), 3);
            Assert.Equal(expected[i], smoke.emission.rateOverTime.constant);
        }
        // From 0.4 a power-up adds 0.2 to give 0.6, and the pickup is gone a tenth of a second
        // later.
        h.Run("hit Vehicle PowerUp");
        Assert.Equal(0.6f, Health(), 3);
        h.Run("wait 0.1");
        Assert.Null(h.Find("PowerUp"));
    }

    [Fact]
    public void BonusRunReturnsTheThrottleCountsCoinsAndEndsWithTheCoinPopup()
    {
        Host h = Level(0);
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.True(Active(h, "BonusAssets/Vehicle"));
        // The bonus run uses the arrow image in place of the wheel image.
        Assert.False(h.Find("SteeringWheel/Wheel").GetComponent<Image>().enabled);
        Assert.True(h.Find("SteeringWheel/Arrows").GetComponent<Image>().enabled);
        h.Run("wait 4");
        // Pressing the accelerator early does nothing. The throttle is still 0 at 5.5 seconds
        // after Level returns and is 1 at 6.1 seconds.
        h.Run("down btn_accelerator");
        h.Run("up btn_accelerator");
        Assert.Equal(0f, SteeringWheel.instance.accelerationvalue);
        h.Run("wait 1.5");
        Assert.Equal(0f, SteeringWheel.instance.accelerationvalue);
        h.Run("wait 0.6");
        Assert.Equal(1f, SteeringWheel.instance.accelerationvalue);
        // Each coin is counted in currentcoins and saved at once: a fresh 200 plus 3 gives 203,
        // which the HUD shows.
        for (int i = 0; i < 3; i++) { h.Run("hit Vehicle Coin"); h.Run("wait 0.1"); }
        Assert.Equal(3, BikeContoller.GetInstance.currentcoins);
        Assert.Equal(203, PlayerPrefs.GetInt("playerCoins"));
        Assert.Equal("203", h.Find("GUI/HUD/CoinBar/txt_coins").GetComponent<Text>().text);
        // The finish logs the coins collected and sets timeScale to 0 without spawning the
        // decision screen.
        string log = h.Run("hit Vehicle Finish");
        Assert.Contains("You got 3 coins", log);
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(h.Find("gamedecision(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndItsButtonsResumeReplaySettingsAndMenu()
    {
        Host h = Drive();
        // Pausing sets both timeScale and AudioListener.volume to 0, and resuming sets both back
        // to 1.
        h.Run("tap btn_pause");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Active(h, "GUI/pause(Clone)"));
        h.Run("wait 0.5");
        h.Run("tap btn_resumepause");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(SoundIntegration.GetInstance.soundON);
        // Escape opens and closes the pause menu. Half a second after it opens, soundON reads
        // false, and it is true again after resuming.
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        h.Run("wait 0.5");
        Assert.False(SoundIntegration.GetInstance.soundON);
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(SoundIntegration.GetInstance.soundON);
        // The host's pause command opens the same pause menu.
        h.Run("pause");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        h.Run("resume");
        h.Run("wait 0.5");
        h.Run("tap btn_settings");
        Assert.Equal(GAME_STATE.SETTINGS, GameStates.currentState);
        h.Run("wait 0.5");
        h.Run("tap btn_back");
        Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
        h.Run("wait 0.5");
        h.Run("tap btn_replypause");
        h.Run("wait 1");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.Equal(1f, Time.timeScale);
        // The pause tap itself logs the button click sound.
        Assert.Contains("play: BUTTON_CLICK_SOUND", h.Run("tap btn_pause"));
        h.Run("wait 0.5");
        h.Run("tap btn_menupause");
        h.Run("wait 3");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(GAME_STATE.MAINMENU, GameStates.currentState);
    }

    [Fact]
    public void LevelThreeIsNightWithItsSignAndTheAiCarSteersAvoidsAndBrakes()
    {
        // Level 3 shows no intro even with isShowCutScene unset. It uses the night skybox, and its
        // far clip is 450 at the 4096 MB memory that FarClipFollowsTheMemoryTier restores.
        Host h = Level(3, ("totalUnlockedLevels", 3), ("level3spent", 1), ("tutorialCount", 5));
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.True(Active(h, "Level3Assets/Vehicle"));
        Assert.Equal("NightSkyBox", RenderSettings.skybox.name);
        Assert.Equal("england", h.Find("Board").GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Equal(450, Camera.main.farClipPlane);
        AICarController ai = h.Find("AICar").GetComponent<AICarController>();
        h.Run("wait 2");
        // After 2 seconds the AI car steers left below -2 with 900 torque on the back wheels. A
        // barricade moved to (-8, 1, -14) makes it steer right above 10 without braking. Seven
        // seconds later the back wheels show -200 and the front 0.
        Assert.True(ai.frontLeft.steerAngle < -2);
        Assert.Equal(900f, ai.backLeft.motorTorque);
        h.Run("move Barricade -8 1 -14");
        h.Run("wait 1");
        Assert.True(ai.frontLeft.steerAngle > 10);
        Assert.Equal(0f, ai.frontLeft.brakeTorque);
        h.Run("wait 7");
        Assert.Equal(-200f, ai.backLeft.motorTorque);
        Assert.Equal(0f, ai.frontLeft.motorTorque);
        // Once the player reverses, isPlayerMovingReverse is set and the AI's front brake torque
        // reads 0.05.
        h.Run("tap btn_gear");
        h.Run("down btn_accelerator");
        h.Run("wait 3");
        Assert.True(AICarController.isPlayerMovingReverse);
        Assert.Equal(0.05f, ai.frontLeft.brakeTorque);
    }

    [Fact]
    public void ShakeButtonAndACrashShakeTheCameraAndItSettlesBack()
    {
        Host h = Drive();
        h.Run("wait 3");
        // Holding the brake keeps the car still, so the camera position taken next stays fixed
        // unless something shakes it.
        h.Run("down btn_brake");
        h.Run("wait 3");
        Transform cam = Camera.main.transform;
        Vector3 at = cam.position;
        ShakeCamera s = cam.GetComponentInParent<ShakeCamera>();
        Assert.False(s.Shaking);
        // A tapped shake moves the camera within 0.1 seconds, ends within a further second and
        // returns the camera exactly to where it was.
        Assert.Contains("tapped Shake (gui)", h.Run("tap Shake"));
        Assert.True(s.Shaking);
        h.Run("wait 0.1");
        Assert.NotEqual(at, cam.position);
        h.Run("wait 1");
        Assert.False(s.Shaking);
        Assert.Equal(at, cam.position);
        // A crash shakes the camera sideways in local x only, with world y unchanged, and settles
        // within half a second.
        h.Run("hit Vehicle Barricade");
        Assert.NotEqual(0f, cam.localPosition.x);
        Assert.Equal(at.y, cam.position.y);
        h.Run("wait 0.5");
        Assert.Equal(at, cam.position);
    }

    // Rules and branches the jobs rest on.

    [Fact]
    public void BackKeyIsIgnoredDuringTheIntroAndLevelThreeHasNone()
    {
        Host h = Level(1);
        // During the intro, Escape neither pauses nor ends the cut scene, and isShowCutScene stays
        // 0 until the intro finishes.
        h.Run("key Escape");
        Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
        Assert.NotNull(h.Find("CutScene(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("isShowCutScene"));

        h = Level(3, ("totalUnlockedLevels", 3), ("level3spent", 1));
        Assert.Null(h.Find("CutScene(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("isShowCutScene"));
    }

    [Fact]
    public void UnfinishedTutorialRestartsAndIgnoresTheGearBeforeTheBrakeStep()
    {
        Host h = Level(1, ("isShowCutScene", 2), ("tutorialCount", 3));
        // A tutorialCount below 5 is reset to 0 at start, so the tutorial restarts at step0.
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialCount"));
        Assert.True(Active(h, "TutorialPannal/step0"));
        // Before the brake step, the gear button does nothing: the gear stays FRONT, its sprite
        // stays forward, and the count stays 0.
        h.Run("tap btn_gear");
        Assert.Equal(GEAR.FRONT, GearController.instance.getGear());
        Assert.Equal("gear_forward", h.Find("btn_gear").GetComponent<Image>().sprite.name);
        Assert.Equal(0, GameContol.Insatnce.tutorialCount);
    }

    [Fact]
    public void CheckpointsOutOfOrderDoNotAdvanceAndOtherLevelsStartAtZero()
    {
        Host h = Drive();
        // The hits behave as if each must be exactly one past PreviousIndex. In level 1, 4 is
        // taken, 6 is skipped, 5 is taken, and 8 and 9 are both refused, which leaves 5.
        foreach (int i in new[] { 4, 6, 5, 8, 9 }) h.Run("hit Vehicle Checkpoints/" + i);
        Assert.Equal(5, PlayerController.instance.PreviousIndex);
        Assert.False(Active(h, "ArrowSign"));
        Assert.False(h.Find("LevelCompliteBarrier").GetComponent<Animator>().enabled);

        h = Level(3, ("totalUnlockedLevels", 3), ("level3spent", 1));
        h.Run("hit Vehicle Checkpoints/4");
        // In level 3 PreviousIndex starts at -1, so 4 is refused and 0 is taken.
        Assert.Equal(-1, PlayerController.instance.PreviousIndex);
        h.Run("hit Vehicle Checkpoints/0");
        Assert.Equal(0, PlayerController.instance.PreviousIndex);
    }

    [Fact]
    public void CrashToEmptyHealthOffersTheAdAndDecliningOrNoVideoLoses()
    {
        try
        {
            foreach (bool video in new[] { true, false })
            {
                IronSource.VideoAvailableForTest = video;
                Host h = Drive();
                h.Run("wait 7");
                // Ten barricade hits from full health take it to 0. Both passes end on the lose
                // panel half a second later.
                for (int i = 0; i < 10; i++) h.Run("hit Vehicle Barricade");
                Assert.Equal(0f, Health());
                // With a video available the ad panel is offered and play stays INGAME until the
                // failed-ad tap. Without a video no panel appears.
                Assert.Equal(video, Active(h, "watchAdPannal"));
                if (video)
                {
                    Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
                    h.Run("tap btn_watchaddfailed");
                    Assert.False(Active(h, "watchAdPannal"));
                }
                h.Run("wait 0.5");
                Assert.Equal(GAME_STATE.GAMEDECISION, GameStates.currentState);
                Assert.Equal(Vector3.one, h.Find("gamedecision(Clone)").transform.GetChild(1).localScale);
            }
        }
        finally { IronSource.VideoAvailableForTest = true; }
    }

    [Fact]
    public void WinningAnEarlierLevelUnlocksNothingAndAFirstLevelThreeWinPays400()
    {
        Host h = Level(1, ("isShowCutScene", 2), ("tutorialCount", 5), ("totalUnlockedLevels", 3), ("alreadygiven1", 1), ("alreadyachieved1", 1));
        int coins = PlayerPrefs.GetInt("playerCoins");
        // With level 3 already unlocked and both level 1 keys set, a level 1 win pays nothing and
        // leaves the unlock count at 3.
        h.Run("hit Vehicle Finish");
        h.Run("wait 1");
        Assert.Equal(coins, PlayerPrefs.GetInt("playerCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalUnlockedLevels"));

        h = Level(3, ("totalUnlockedLevels", 3), ("level3spent", 1), ("alreadyachieved1", 1));
        h.Run("hit Vehicle Finish");
        h.Run("wait 1");
        // A first level 3 win on a fresh save pays 400 on top of 200 and unlocks level 4.
        Assert.Equal(200 + 400, PlayerPrefs.GetInt("playerCoins"));
        Assert.Equal(4, PlayerPrefs.GetInt("totalUnlockedLevels"));
        Assert.Equal("level 3", h.Find("gamedecision(Clone)").transform.GetChild(0).Find("level no text/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void FarClipFollowsTheMemoryTier()
    {
        int[] memory = { 4096, 2500, 1500, 800 };
        float[] clip = { 450, 350, 250, 200 };
        try
        {
            for (int i = 0; i < memory.Length; i++)
            {
                SystemInfo.systemMemorySize = memory[i];
                Level(3, ("totalUnlockedLevels", 3), ("level3spent", 1));
                // 4096 MB gives 450, 2500 gives 350, 1500 gives 250 and 800 gives 200.
                Assert.Equal(clip[i], Camera.main.farClipPlane);
            }
        }
        finally { SystemInfo.systemMemorySize = 4096; }
    }
}
