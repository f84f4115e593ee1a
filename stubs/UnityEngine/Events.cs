// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction; AddPersistentListener stands in for a scene's wiring).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase {
        [Serializable] class Call { public Object target; public string method; public object arg; }
        List<Call> persistent = new List<Call>();
        [NonSerialized] internal List<Delegate> runtime = new List<Delegate>();

        public void AddPersistentListener(Object target, string method, object arg = null) => persistent.Add(new Call { target = target, method = method, arg = arg });
        public void RemoveAllListeners() => runtime.Clear();

        internal void Fire(object eventArg, bool has, Action<Delegate> run) {
            foreach (Call c in persistent.ToArray()) {
                if (c.target == null) continue;
                int want = c.arg != null || has ? 1 : 0;
                MethodInfo m = null;
                // The target method is found by name among public instance methods with at most
                // one parameter, preferring the parameter count the call needs; Unity's persistent
                // calls store the method together with its argument type.
                foreach (MethodInfo x in c.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    if (x.Name == c.method && x.GetParameters().Length <= 1 && (m == null || x.GetParameters().Length == want)) m = x;
                if (m == null) { Debug.LogError("No method " + c.method + " on " + c.target.name); continue; }
                Run(() => m.Invoke(c.target, m.GetParameters().Length == 1 ? new[] { c.arg ?? eventArg } : null));
            }
            foreach (Delegate d in runtime.ToArray()) Run(() => run(d));
        }

        static void Run(Action a) {
            try { a(); } catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.Remove(call);
        public void Invoke() => Fire(null, false, d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void RemoveListener(UnityAction<T0> call) => runtime.Remove(call);
        public void Invoke(T0 arg0) => Fire(arg0, true, d => ((UnityAction<T0>)d)(arg0));
    }
}
