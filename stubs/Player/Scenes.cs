// Stand-in for the engine's scene and prefab files of the menu: scenes Splash and MainMenu, Resources PREFABS/* and SOUNDS/*.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static class Ui
    {
        public static GameObject Go(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static GameObject Img(string name, Transform parent)
        {
            GameObject go = Go(name, parent);
            go.AddComponent<Image>();
            return go;
        }

        public static GameObject Txt(string name, Transform parent, string text)
        {
            GameObject go = Go(name, parent);
            go.AddComponent<Text>().text = text;
            return go;
        }

        public static GameObject Btn(string name, Transform parent)
        {
            GameObject go = Img(name, parent);
            go.AddComponent<Button>();
            go.AddComponent<AssignListenerToButton>();
            return go;
        }

        public static void Btns(Transform parent, params string[] names)
        {
            foreach (string n in names) Btn(n, parent);
        }

        public static GameObject Screen(string name, Transform parent)
        {
            GameObject go = Go(name, parent);
            go.AddComponent<AssignUIScreenInstance>();
            return go;
        }

        public static void Children(Transform parent, params string[] names)
        {
            foreach (string n in names) Img(n, parent);
        }
    }

    public static class SplashBuilder
    {
        public static void Build()
        {
            Ui.Go("SplashScene", null).AddComponent<SplashScene>();
            GameObject canvas = Ui.Go("Canvas", null);
            SplashScript s = canvas.AddComponent<SplashScript>();
            s.splashImage = Ui.Img("SplashImage", canvas.transform).transform;
            s.loadingPanel = Ui.Go("LoadingPanel", canvas.transform);
            Ui.Img("LoadingBar", Ui.Img("LoadingBarBackground", s.loadingPanel.transform).transform);
            s.loadingPanel.SetActive(false);
            GameManagerObject();
        }

        public static void GameManagerObject()
        {
            GameObject g = Ui.Go("GameManager", null);
            g.AddComponent<GameManager>();
            g.AddComponent<SoundIntegration>();
            g.AddComponent<AudioSource>();
            g.AddComponent<PlayBackgroundSound>();
            g.AddComponent<GooglePlayIntegration>();
            g.AddComponent<FireBaseAnalyticsIntegration>();
            g.AddComponent<IronSourceIntegration>();
            g.AddComponent<InAppIntegration>();
            g.AddComponent<NativeFunctionalityIntegration>();
            g.AddComponent<HandleApplicationState>();
            g.AddComponent<UIAnimationManager>();
            g.AddComponent<ScoreManager>();
        }
    }

    public static class MainMenuBuilder
    {
        public static void Build()
        {
            SplashBuilder.GameManagerObject();
            Transform gui = Ui.Screen("GUI", null).transform;

            Transform menu = Ui.Screen("MainMenuScreen", gui).transform;
            Ui.Txt("txt_coins", menu, "0");
            Ui.Img("reward", Ui.Btn("btn_youtube", menu).transform);
            Ui.Btns(menu, "btn_play", "btn_settings", "btn_shop", "btn_credit", "btn_achivement", "btn_leaderboard", "btn_share",
                "btn_rateus", "btn_privacypolicy", "btn_watchvideo", "btn_bonuslevel", "btn_exit");

            Transform levels = Ui.Screen("LevelSelectionScreen", gui).transform;
            Ui.Img("bg", levels);
            for (int i = 1; i <= 5; i++) Ui.Txt("txt_levelNum", Ui.Btn("btn_level", levels).transform, i.ToString());
            Ui.Children(levels, "lock2", "lock3", "lock4", "lock5");
            for (int i = 1; i <= 5; i++) Ui.Txt("price" + i, levels, new[] { "100", "200", "400", "600", "800" }[i - 1]);
            Ui.Txt("txt_coins", levels, "0");
            Ui.Btns(levels, "btn_back", "btn_levelbonus", "btn_videolevel");

            Transform credits = Ui.Screen("CreditScreen", gui).transform;
            Transform mask = Ui.Img("mask", Ui.Img("panel", credits).transform).transform;
            Ui.Children(mask, "title", "scroll");
            Ui.Txt("credits", mask.GetChild(1), "").AddComponent<Animator>();
            Ui.Btn("btn_back", credits);
            Ui.Btn("btn_home", Ui.Screen("AchievementScreen", gui).transform);
            Ui.Btns(Ui.Screen("ExitScreen", gui).transform, "btn_yes", "btn_no");
            Ui.Screen("RateusScreen", gui);
            Ui.Children(Ui.Img("panel", Ui.Screen("LoadingScreen", gui).transform).transform, "bg", "title", "LoadingBarBackground", "LoadingBar");

            GameObject panels = Ui.Go("MenuPanels", null);
            MainMenuContoller c = panels.AddComponent<MainMenuContoller>();
            c.loadingPannal = Ui.Img("loadingPannal", panels.transform);
            c.MainMenuPannal = Ui.Img("MainMenuPannal", panels.transform);
            c.LevelSelectionPannal = Ui.Img("LevelSelectionPannal", panels.transform);
            c.SettingPannal = Ui.Img("SettingPannal", panels.transform);
            c.ExitPannal = Ui.Img("ExitPannal", panels.transform);
            c.LevelSelectionScrollrect = Ui.Go("LevelScroll", c.LevelSelectionPannal.transform).AddComponent<ScrollRect>();
            c.LevelSelectionScrollrect.horizontalScrollbar = Ui.Img("Scrollbar", c.LevelSelectionScrollrect.transform).AddComponent<Scrollbar>();
            Ui.Img("PlayButton", c.MainMenuPannal.transform).AddComponent<Button>().onClick.AddPersistentListener(c, "ButtonClick", "MainMenuPlay");
            Ui.Img("LevelButton", c.LevelSelectionPannal.transform).AddComponent<Button>().onClick.AddPersistentListener(c, "ButtonClick", "LevelSectionClick");
        }
    }

    public static class MenuPrefabs
    {
        public static void RegisterResources()
        {
            Prefab("loading", r => Ui.Children(Ui.Img("panel", r).transform, "bg", "title", "LoadingBarBackground", "LoadingBar"));
            Prefab("settings", r =>
            {
                Ui.Children(Ui.Btn("btn_gpg", r).transform, "signedin", "signedout");
                Ui.Children(Ui.Btn("btn_music", Ui.Img("musicbg", r).transform).transform, "off", "on");
                Ui.Children(Ui.Btn("btn_sound", Ui.Img("soundbg", r).transform).transform, "off", "on");
                Ui.Btns(r, "btn_help", "btn_back");
            });
            Prefab("help", r =>
            {
                Ui.Children(r, "help1", "help2");
                r.Find("help2").gameObject.SetActive(false);
                Ui.Btns(r, "btn_left", "btn_right", "btn_helpclose");
            });
            Prefab("shop", r =>
            {
                Ui.Txt("txt_coins", r, "0");
                Ui.Btns(r, "btn_500coins", "btn_1000coins", "btn_2000coins", "btn_watchvideostore", "btn_back");
            });
            Prefab("pause", r => Ui.Btns(r, "btn_resumepause", "btn_replypause", "btn_settings", "btn_menupause", "btn_mainmenu"));
            Prefab("gamedecision", r =>
            {
                Transform win = Ui.Img("win", r).transform;
                Ui.Txt("Text", Ui.Img("level no text", win).transform, "");
                Ui.Txt("txt_wincoins", win, "0");
                Ui.Btns(win, "btn_next", "btn_mainmenu");
                Transform lose = Ui.Img("lose", r).transform;
                Ui.Txt("Text", Ui.Img("level no text", lose).transform, "");
                Ui.Btns(lose, "btn_retry", "btn_mainmenu");
            });
            foreach (string n in Enum.GetNames(typeof(SOUND_CLIP))) Resources.Register("SOUNDS/" + n, new AudioClip(n));
        }

        static void Prefab(string name, Action<Transform> fill)
        {
            Resources.Register("PREFABS/" + name, Engine.BuildPrefab(() =>
            {
                GameObject root = Ui.Go(name, null);
                fill(root.transform);
                return root;
            }));
        }
    }
}
