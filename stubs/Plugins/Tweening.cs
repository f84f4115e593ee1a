// Stand-in for the DOTween plug-in (DG.Tweening): Transform and Camera tweens stepped on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four of DOTween's ease curves exist here, and SetEase is the only option a tween
    /// offers: no kill, delay, loop or completion callback.
    /// </summary>
    public enum Ease { Linear, InCirc, OutCirc, OutQuad }

    public class Tweener
    {
        static readonly List<Tweener> live = new List<Tweener>();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target; this.duration = duration; this.begin = begin;
            live.Add(this);
            Engine.FrameUpdate -= Step;
            Engine.FrameUpdate += Step;
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        static void Step()
        {
            foreach (var t in live.ToArray())
                if (!t.Update(Time.deltaTime)) live.Remove(t);
        }

        bool Update(float dt)
        {
            if (target == null) return false;
            if (apply == null) apply = begin();
            elapsed += dt;
            float k = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
            apply(Eval(k));
            return k < 1f;
        }

        float Eval(float k)
        {
            switch (ease)
            {
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - k * k);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (k - 1f) * (k - 1f));
                case Ease.OutQuad: return 1f - (1f - k) * (1f - k);
                default: return k;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, duration, () => { var s = t.position; return k => t.position = s + (end - s) * k; });
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, duration, () => { var s = t.localScale; return k => t.localScale = s + (end - s) * k; });
        }

        public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float duration)
        {
            return new Tweener(t, duration, () => { var s = t.rotation; return k => t.rotation = Slerp(s, end, k); });
        }

        public static Tweener DORotate(this Transform t, Vector3 endEuler, float duration)
        {
            return t.DORotateQuaternion(Quaternion.Euler(endEuler), duration);
        }

        public static Tweener DOFieldOfView(this Camera c, float end, float duration)
        {
            return new Tweener(c, duration, () => { var s = c.fieldOfView; return k => c.fieldOfView = s + (end - s) * k; });
        }

        static Quaternion Slerp(Quaternion a, Quaternion b, float k)
        {
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sb = 1f;
            if (d < 0f) { d = -d; sb = -1f; }
            float wa = 1f - k, wb = k;
            if (d < 0.9995f)
            {
                double th = Math.Acos(d), s = Math.Sin(th);
                wa = (float)(Math.Sin((1f - k) * th) / s); wb = (float)(Math.Sin(k * th) / s);
            }
            wb *= sb;
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }
    }
}
