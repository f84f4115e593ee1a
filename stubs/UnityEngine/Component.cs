// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component {
        internal bool en = true;
        public bool enabled {
            get => en;
            set {
                if (en == value) return;
                en = value;
                Engine.Refresh();
            }
        }
    }

    public sealed class AddComponentMenu : Attribute {
        /// <summary>
        /// The menu name is dropped; in Unity it only sets where the component appears in the
        /// editor's Add Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    public partial class MonoBehaviour : Behaviour {
        internal bool awoken, on, started;
        public static void print(object message) => Debug.Log(message);
    }
}
