// Stand-in for the Unity engine: Time, Input, GUI, Debug, Application, Resources, PlayerPrefs, Screen, SystemInfo, QualitySettings, ScreenCapture.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float seconds) {
            frameCount++;
            unscaledTime += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }
        internal static void Reset() {
            time = deltaTime = unscaledTime = 0;
            timeScale = 1f; frameCount = 0;
        }
    }

    public enum KeyCode { None = 0, Escape = 27, C = 99 }

    public static class Input {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => Engine.keysNow.Contains(key);
    }

    public static class GUI {
        public static bool Button(Rect position, string text) {
            Engine.GuiLabels.Add(text);
            if (Engine.guiClick != text) return false;
            Engine.guiClick = null;
            return true;
        }
    }

    public static class Debug {
        public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
        public static void LogError(object message) => Engine.Print("Error: " + message);
        public static void LogException(Exception e) => Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        public static bool isEditor => false;
        /// <summary>
        /// Always reports a LAN connection here, whatever the machine's real network state; Unity
        /// reports the device's actual state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName => Engine.sceneName;
        public static void LoadLevel(int index) => Engine.Load(index);
        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url) => Engine.Print("open url: " + url);
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "player-data")).FullName;
    }

    public static class Resources {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
        internal static void Reset() => assets.Clear();
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Values live only in this in-memory dictionary and Save does nothing, so nothing survives
        /// the process; Unity writes PlayerPrefs to disk.
        /// </summary>
        static Dictionary<string, object> d = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => d[key] = value;
        public static void SetFloat(string key, float value) => d[key] = value;
        public static void SetString(string key, string value) => d[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out object v) && v is int x ? x : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => d.TryGetValue(key, out object v) && v is float x ? x : defaultValue;
        public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out object v) && v is string x ? x : defaultValue;
        public static bool HasKey(string key) => d.ContainsKey(key);
        public static void DeleteKey(string key) => d.Remove(key);
        public static void DeleteAll() => d.Clear();
        public static void Save() { }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen {
        /// <summary>
        /// Both sizes are fixed here, whatever window or device exists; Unity reports the real
        /// screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo {
        public static int systemMemorySize { get; set; } = 4096;
    }

    public static class QualitySettings {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
        public static int GetQualityLevel() => level;
        internal static void Reset() => level = 0;
    }

    public static class ScreenCapture {
        /// <summary>
        /// Writes an empty file at once; Unity writes a PNG image of the frame once rendering ends.
        /// </summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
    }
}
