// Stand-in for the Unity engine: coroutines, yield instructions, AsyncOperation and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal float s;
        public WaitForSeconds(float seconds) { s = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction {
        readonly Func<bool> p;
        public WaitUntil(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => !p();
    }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
        /// <summary>
        /// progress reads a fixed 0.9 until the scene is built and Engine sets it to 1; in Unity it
        /// climbs from 0 while loading.
        /// </summary>
        public float progress { get; internal set; } = 0.9f;
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal string name;
        internal bool done;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public partial class MonoBehaviour {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null) {
            MethodInfo m = Engine.Method(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopRoutines(c => ReferenceEquals(c.owner, this) && c.name == methodName);
        public void StopAllCoroutines() => Engine.StopRoutines(c => ReferenceEquals(c.owner, this));

        /// <summary>
        /// An unknown method name is silently skipped here, whereas Unity logs an error that the
        /// method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, at = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Inv { mb = this, name = methodName, at = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(v => ReferenceEquals(v.mb, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(v => ReferenceEquals(v.mb, this) && v.name == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(v => ReferenceEquals(v.mb, this) && v.name == methodName);
    }

    public static partial class Engine {
        internal class Inv { public MonoBehaviour mb; public string name; public float at, rate; }
        internal static List<Inv> invokes = new List<Inv>();
        static List<Coroutine> routines = new List<Coroutine>();

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator it, string name) {
            if (it == null) return null;
            if (!mb.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, it = it, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> p) {
            foreach (Coroutine c in routines) if (p(c)) c.done = true;
        }

        static void Step(Coroutine c) {
            c.frame = Time.frameCount;
            bool more;
            try { more = c.it.MoveNext(); } catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done) { c.done = true; return; }
            object y = c.wait = c.it.Current;
            if (y is WaitForSeconds w) c.until = Time.time + w.s;
            else if (y is IEnumerator e) c.wait = StartRoutine(c.owner, e, null);
        }

        static bool Ready(Coroutine c) => c.wait switch {
            WaitForSeconds _ => Time.time >= c.until,
            Coroutine n => n.done,
            AsyncOperation op => op.isDone,
            _ => true
        };

        static void RunRoutines() {
            foreach (Coroutine c in routines.ToArray()) {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.frame != Time.frameCount && Ready(c)) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        static void RunInvokes() {
            foreach (Inv v in invokes.ToArray()) {
                while (v.at <= Time.time && invokes.Contains(v)) {
                    if (v.mb.destroyed) { invokes.Remove(v); break; }
                    if (v.rate > 0) v.at += v.rate; else invokes.Remove(v);
                    Call(v.mb, v.name);
                }
            }
        }
    }
}
