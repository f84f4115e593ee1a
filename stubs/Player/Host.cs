// Stand-in for the engine's player: registers the scenes, runs frames and carries out typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public class Host
    {
        /// <summary>
        /// Frames are a fixed 1/30 s, so "wait 1" runs exactly 30 frames regardless of real time,
        /// unlike the Unity player's varying frame time.
        /// </summary>
        const float Frame = 1f / 30f;

        public Host()
        {
            Engine.Reset();
            Engine.RegisterScene("Splash", SplashBuilder.Build);
            Engine.RegisterScene("MainMenu", MainMenuBuilder.Build);
            Engine.RegisterScene("InGame", InGameBuilder.Build);
            Engine.RegisterScene("Ship", ShipBuilder.Build);
            MenuPrefabs.RegisterResources();
            InGameBuilder.RegisterResources();
            SceneManager.LoadScene("Splash");
            Engine.Tick(Frame);
            Engine.Output.Clear();
        }

        public string Run(string command)
        {
            Engine.Output.Clear();
            string[] a = command.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (a.Length > 0) Engine.Print(Do(a));
            }
            catch (Exception e)
            {
                Engine.Print("error: " + e.Message);
            }
            string s = Engine.Output.ToString();
            Engine.Output.Clear();
            return s;
        }

        public GameObject Find(string nameOrPath)
        {
            string[] p = nameOrPath.Split(new[] { '/' }, 2);
            GameObject found = null, active = null;
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go == null || go.name != p[0]) continue;
                GameObject g = go;
                if (p.Length > 1)
                {
                    Transform t = go.transform.Find(p[1]);
                    if (t == null) continue;
                    g = t.gameObject;
                }
                // Unlike GameObject.Find, which returns only active objects, this lookup prefers
                // an active object with no zero scale up its parents, then any active one, then an
                // inactive one.
                if (g.activeInHierarchy && Visible(g.transform)) return g;
                if (g.activeInHierarchy && active == null) active = g;
                if (found == null) found = g;
            }
            return active ?? found;
        }

        string Do(string[] a)
        {
            string cmd = a[0].ToLowerInvariant();
            switch (cmd)
            {
                case "wait":
                    float s = F(a[1]);
                    int n = Mathf.RoundToInt(s / Frame);
                    for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Tick(Frame);
                    return "waited " + a[1] + " s";
                case "tap":
                    return Tap(a[1], a.Length > 2 ? int.Parse(a[2]) : 1);
                case "down":
                case "drag":
                case "up":
                    {
                        GameObject go = Need(a[1]);
                        Vector3 c = go.transform.position;
                        Vector2 pos = a.Length > 3 ? new Vector2(F(a[2]), F(a[3])) : new Vector2(c.x, c.y);
                        EventTriggerType t = cmd == "down" ? EventTriggerType.PointerDown : cmd == "up" ? EventTriggerType.PointerUp : EventTriggerType.Drag;
                        Engine.Pointer(go, t, pos);
                        Engine.Tick(Frame);
                        return cmd + " " + a[1] + " at " + pos.x + " " + pos.y;
                    }
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    Engine.Tick(Frame);
                    return "key " + a[1];
                case "hit":
                    Engine.Hit(Need(a[1]), Need(a[2]));
                    Engine.Tick(Frame);
                    return "hit " + a[1] + " " + a[2];
                case "move":
                    Need(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
                    Engine.Tick(Frame);
                    return "moved " + a[1] + " to " + a[2] + " " + a[3] + " " + a[4];
                case "pause":
                case "resume":
                    Engine.ApplicationPause(cmd == "pause");
                    Engine.Tick(Frame);
                    return cmd == "pause" ? "paused" : "resumed";
                case "show":
                    return Show(a[1]);
                case "state":
                    return "scene " + SceneManager.GetActiveScene().name + ", state " + GameStates.currentState + ", quality " + QualitySettings.GetQualityLevel()
                        + ", sky " + (RenderSettings.skybox != null ? RenderSettings.skybox.name : "default");
                case "quit":
                    Engine.ApplicationQuit();
                    return "quit";
            }
            return "unknown command " + a[0];
        }

        string Tap(string name, int n)
        {
            Button b = Engine.AllObjects().Where(g => g != null && g.name == name && g.activeInHierarchy && Visible(g.transform))
                .Select(g => g.GetComponent<Button>()).Where(x => x != null).Skip(n - 1).FirstOrDefault();
            if (b != null)
            {
                if (!b.interactable) return "tap " + name + ": not interactable";
                // The click calls onClick directly. Only the interactable, active and scale checks
                // made here apply, and no raycast decides which button is on top, as Unity's event
                // system would.
                b.onClick.Invoke();
                Engine.Tick(Frame);
                return "tapped " + name;
            }
            if (!Engine.GuiLabels.Contains(name)) return "tap " + name + ": no such button";
            Engine.ClickGUI(name);
            Engine.Tick(Frame);
            return "tapped " + name + " (gui)";
        }

        static bool Visible(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0 || t.localScale.z == 0) return false;
            return true;
        }

        string Show(string name)
        {
            GameObject go = Need(name);
            Transform t = go.transform;
            string s = name + ": active " + go.activeInHierarchy + ", scale " + V(t.localScale) + ", position " + V(t.position) + ", rotation " + V(t.eulerAngles);
            Text x = go.GetComponent<Text>();
            if (x != null) s += ", text \"" + x.text + "\"";
            Image i = go.GetComponent<Image>();
            if (i != null) s += ", fill " + i.fillAmount.ToString(CultureInfo.InvariantCulture);
            Button b = go.GetComponent<Button>();
            if (b != null) s += ", interactable " + b.interactable;
            Camera c = go.GetComponent<Camera>();
            if (c != null) s += ", far clip " + c.farClipPlane.ToString(CultureInfo.InvariantCulture);
            Animator an = go.GetComponent<Animator>();
            if (an != null) s += ", animator enabled " + an.enabled;
            ParticleEmitter e = go.GetComponent<ParticleEmitter>();
            if (e != null) s += ", emission " + e.minEmission.ToString(CultureInfo.InvariantCulture);
            ParticleSystem p = go.GetComponent<ParticleSystem>();
            if (p != null) s += ", emission " + p.emission.rateOverTime.constant.ToString(CultureInfo.InvariantCulture);
            Renderer r = go.GetComponent<Renderer>();
            if (r != null) s += ", texture " + (r.material.mainTexture != null ? r.material.mainTexture.name : "none");
            return s;
        }

        GameObject Need(string name)
        {
            GameObject go = Find(name);
            if (go == null) throw new ArgumentException("no object " + name);
            return go;
        }

        static float F(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static string V(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0} {1} {2})", v.x, v.y, v.z);
        }
    }
}
