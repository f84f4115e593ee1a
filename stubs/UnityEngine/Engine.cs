// Stand-in for the Unity engine's player loop: objects, lifecycle, frames, destroy, instantiate, scenes (host API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine {
    public static partial class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<GameObject> all = new List<GameObject>();
        static int building, prefab;
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string sceneName = "";
        static int pendingScene = -1;
        static List<AsyncOperation> loadOps = new List<AsyncOperation>();
        static List<(Object o, float at)> doomed = new List<(Object, float)>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static string guiClick;
        static string guiClickNext;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static List<string> GuiLabels { get; private set; } = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static event Action FrameUpdate;
        public static StringBuilder Output { get; } = new StringBuilder();

        public static void Print(string line) {
            Console.Out.WriteLine(line);
            Output.AppendLine(line);
        }

        public static void Reset() {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.tr.parent == null) DestroyNow(g);
            foreach (GameObject g in all) {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            all.Clear(); objects.Clear(); scenes.Clear(); doomed.Clear(); loadOps.Clear();
            routines.Clear(); invokes.Clear(); keysNow.Clear(); keysNext.Clear(); GuiLabels.Clear();
            building = prefab = 0; pendingScene = -1; sceneName = "";
            guiClick = guiClickNext = null; FrameUpdate = null; QuitRequested = false;
            Time.Reset(); Resources.Reset(); QualitySettings.Reset(); RenderSettings.Reset(); AudioListener.Reset(); Social.Active = null;
        }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        public static GameObject BuildPrefab(Func<GameObject> build) {
            prefab++; building++;
            try { return build(); } finally { prefab--; building--; }
        }

        public static void Tick(float seconds) {
            Settle();
            Time.Advance(seconds);
            keysNow = keysNext; keysNext = new HashSet<KeyCode>();
            guiClick = guiClickNext; guiClickNext = null;
            Refresh();
            for (bool any = true; any;) {
                any = false;
                foreach (MonoBehaviour m in Behaviours())
                    if (m.on && !m.started && !m.destroyed) { m.started = any = true; Call(m, "Start"); }
            }
            // FixedUpdate and the physics step run once per Tick with that Tick's deltaTime, and
            // not at all for a zero-length Tick; Unity instead runs them zero or more times per
            // frame at a fixed timestep.
            if (Time.deltaTime > 0) {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            RunRoutines();
            RunInvokes();
            Each("LateUpdate");
            try { FrameUpdate?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            GuiLabels = new List<string>();
            // OnGUI runs once per Tick here; Unity calls it several times per frame, once for each
            // GUI event such as layout and repaint.
            Each("OnGUI");
            guiClick = null;
            Settle();
        }

        static void Settle() {
            Flush();
            if (pendingScene < 0) return;
            LoadNow();
            Flush();
        }

        public static void PressKey(KeyCode key) => keysNext.Add(key);
        public static void ClickGUI(string label) => guiClickNext = label;
        public static List<GameObject> AllObjects() => objects.FindAll(g => !g.destroyed);
        public static void Hit(GameObject a, GameObject b) => Physics.Contact(a, b);
        public static void Pointer(GameObject go, EventTriggerType type, Vector2 screenPos) {
            EventTrigger t = go.GetComponent<EventTrigger>();
            if (t != null) t.Fire(type, new PointerEventData(screenPos));
        }
        public static void ApplicationPause(bool paused) {
            foreach (MonoBehaviour m in Behaviours()) if (m.on) Call(m, "OnApplicationPause", paused);
            foreach (MonoBehaviour m in Behaviours()) if (m.on) Call(m, "OnApplicationFocus", !paused);
        }
        public static void ApplicationQuit() {
            foreach (MonoBehaviour m in Behaviours()) if (m.on) Call(m, "OnApplicationQuit");
        }

        internal static void Send(GameObject go, string method, object arg) {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour m && m.en && !m.destroyed && go.activeInHierarchy) Call(m, method, arg);
        }

        internal static void Created(GameObject g) {
            all.Add(g);
            if (prefab > 0) g.asset = true; else objects.Add(g);
        }

        internal static void ParentChanged(GameObject g) => Refresh();

        internal static IEnumerable<Object> Live(Type t) {
            foreach (GameObject g in objects.ToArray()) {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) yield return g;
                else foreach (Component c in g.comps.ToArray()) if (t.IsInstanceOfType(c)) yield return c;
            }
        }

        static List<MonoBehaviour> Behaviours() {
            var l = new List<MonoBehaviour>();
            foreach (GameObject g in objects) foreach (Component c in g.comps) if (c is MonoBehaviour m) l.Add(m);
            return l;
        }

        static void Each(string name) {
            foreach (MonoBehaviour m in Behaviours()) if (m.on && m.started && !m.destroyed) Call(m, name);
        }

        internal static void Refresh() {
            if (building > 0) return;
            for (int i = 0; i < objects.Count; i++) {
                GameObject g = objects[i];
                for (int j = 0; j < g.comps.Count; j++) {
                    if (!(g.comps[j] is MonoBehaviour m) || m.destroyed) continue;
                    if (!g.activeInHierarchy) {
                        if (m.on) { m.on = false; StopRoutines(r => ReferenceEquals(r.owner, m)); Call(m, "OnDisable"); }
                        continue;
                    }
                    if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
                    bool want = m.en && g.activeInHierarchy && !m.destroyed;
                    if (want != m.on) { m.on = want; Call(m, want ? "OnEnable" : "OnDisable"); }
                }
            }
        }

        internal static MethodInfo Method(Type t, string name) {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; m == null && x != null; x = x.BaseType)
                foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
            return methods[(t, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null) {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try {
                if (m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null) is IEnumerator e) StartRoutine(mb, e, null);
            } catch (Exception e) {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        internal static void Destroy(Object o, float t) {
            if (o is null || o.destroyed) return;
            if ((o as GameObject ?? (o as Component)?.go)?.asset == true) {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            doomed.Add((o, Time.time + t));
        }

        static void Flush() {
            for (int i = 0; i < doomed.Count; i++)
                if (doomed[i].at <= Time.time) {
                    Object o = doomed[i].o;
                    doomed.RemoveAt(i--);
                    DestroyNow(o);
                }
        }

        internal static void DestroyNow(Object o) {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) {
                var list = new List<GameObject>();
                Subtree(g, list);
                foreach (GameObject x in list) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.on) { m.on = false; Call(m, "OnDisable"); }
                foreach (GameObject x in list) foreach (Component c in x.comps.ToArray()) Kill(c);
                objects.RemoveAll(list.Contains);
                building++;
                g.tr.SetParent(null);
                building--;
                foreach (GameObject x in list) x.destroyed = true;
            } else if (o is Component c) {
                // Destroying a Transform is silently ignored here; Unity logs an error instead.
                if (c is Transform) return;
                Kill(c);
                c.go.comps.Remove(c);
            } else o.destroyed = true;
        }

        static void Kill(Component c) {
            if (c is MonoBehaviour m) {
                if (m.on) { m.on = false; Call(m, "OnDisable"); }
                if (m.awoken && !m.destroyed) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        static void Subtree(GameObject g, List<GameObject> l) {
            l.Add(g);
            for (int i = 0; i < g.tr.childCount; i++) Subtree(g.tr.GetChild(i).gameObject, l);
        }

        internal static AsyncOperation Load(string name) {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return Load(i);
        }

        internal static AsyncOperation Load(int index) {
            if (index < 0 || index >= scenes.Count) return null;
            var op = new AsyncOperation();
            pendingScene = index;
            loadOps.Add(op);
            return op;
        }

        static void LoadNow() {
            int i = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.tr.parent == null && !g.kept) DestroyNow(g);
            sceneName = scenes[i].name;
            RenderSettings.Reset();
            building++;
            try { scenes[i].build(); } catch (Exception e) { Debug.LogException(e); } finally { building--; }
            Refresh();
            foreach (AsyncOperation op in loadOps) { op.isDone = true; op.progress = 1f; }
            loadOps.Clear();
        }

        internal static Object Clone(Object original, bool placed, Vector3 pos, Quaternion rot) {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            building++;
            GameObject root;
            try {
                root = Dup(src, map, pairs);
                foreach ((Component s, Component d) in pairs) {
                    Transform op = s == src.tr ? src.tr.parent : null;
                    if (op != null) map[op] = null;
                    CopyFields(s, d, map);
                    if (op != null) map.Remove(op);
                    if (s is Behaviour b) ((Behaviour)d).en = b.en;
                }
                root.name = src.name + "(Clone)";
                if (placed) { root.tr.position = pos; root.tr.rotation = rot; }
            } finally { building--; }
            Refresh();
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Dup(GameObject s, Dictionary<object, object> map, List<(Component, Component)> pairs) {
            var d = new GameObject(s.name, false) { active = s.active, tag = s.tag };
            map[s] = d;
            foreach (Component c in s.comps) {
                Component n = d.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = n;
                pairs.Add((c, n));
            }
            for (int i = 0; i < s.tr.childCount; i++) Dup(s.tr.GetChild(i).gameObject, map, pairs);
            return d;
        }

        /// <summary>
        /// Every instance field not marked NonSerialized is copied, private fields included,
        /// whereas Unity's Instantiate copies only the fields it serializes, which are public ones
        /// or those marked SerializeField.
        /// </summary>
        static void CopyFields(object s, object d, Dictionary<object, object> map) {
            for (Type t = s.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(d, Copy(f.GetValue(s), map));
        }

        static object Copy(object v, Dictionary<object, object> map) {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (v is string || t.IsPrimitive || t.IsEnum || v is Delegate) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a) {
                var c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var c = (IList)Activator.CreateInstance(t);
                map[v] = c;
                foreach (object x in (IList)v) c.Add(Copy(x, map));
                return c;
            }
            // A value whose type lacks Serializable, or comes from the core library, is shared by
            // reference with the clone; Unity does not serialize such fields, so its clone never
            // shares them.
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
            object n = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
