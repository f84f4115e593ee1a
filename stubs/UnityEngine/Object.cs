// Stand-in for the Unity engine: UnityEngine.Object (name, destroyed reads as null, Instantiate, Destroy, FindObjectOfType).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        string n = "";
        public virtual string name { get => n; set => n = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) {
            // The flag is set on the object's own GameObject whatever its parent; Unity only keeps
            // root GameObjects, or components on them, and warns otherwise.
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.kept = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object FindObjectOfType(Type type) {
            foreach (Object o in Engine.Live(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object {
            var l = new List<T>();
            foreach (Object o in Engine.Live(typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
    }
}
