// Stand-in for the Unity engine: GameObject (components, active state, tag).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool active = true, kept, asset;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when assigning a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool withTransform) {
            this.name = name;
            if (withTransform) Attach(new Transform());
            Engine.Created(this);
        }
        internal Component Attach(Component c) {
            c.go = this;
            if (c is Transform t) {
                if (tr != null) comps[comps.IndexOf(tr)] = t; else comps.Add(t);
                tr = t;
            } else comps.Add(c);
            return c;
        }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            Engine.Refresh();
        }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t) {
            Component c = Attach((Component)Activator.CreateInstance(t, true));
            Engine.Refresh();
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) {
            foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy) return default;
            foreach (Component c in comps) if (c is T x) return x;
            for (int i = 0; i < tr.childCount; i++) {
                T x = tr.GetChild(i).gameObject.GetComponentInChildren<T>(includeInactive);
                if (x != null) return x;
            }
            return default;
        }
        /// <summary>
        /// Inactive parents are searched too, whereas Unity's GetComponentInParent skips inactive
        /// objects unless told to include them.
        /// </summary>
        public T GetComponentInParent<T>() {
            for (Transform t = tr; t != null; t = t.parent)
                foreach (Component c in t.gameObject.comps) if (c is T x) return x;
            return default;
        }
    }
}
