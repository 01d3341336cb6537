// Stand-in for DOTween (DG.Tweening): tweens advance on the stand-in frame clock (UnityEngine.Engine.Ticked) by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InExpo, OutExpo, OutCirc, OutElastic, InOutElastic, InBack, OutBack, InOutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }
    public enum RotateMode { Fast }
    public enum ScrambleMode { None }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool started, killed;
        internal Action startup;       // reads the start value on the first frame
        internal Action<float> apply;  // sets the value at an eased position 0..1
        internal TweenCallback onComplete, onUpdate;
        internal TweenCallback<int> onWaypoint;
    }

    public class Tweener : Tween
    {
    }

    /// <summary>
    /// Unlike DOTween's Sequence, this one holds no tweens and offers nothing to append or join.
    /// </summary>
    public class Sequence : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += Update;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p);

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p);

        // Stops the tweens of that target; with complete they jump to their end and call OnComplete.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in live.ToArray())
            {
                // Only the target is matched, by reference. Unlike DOTween, an id is never
                // matched, and tweens from DOTween.To, which have a null target here, can't be
                // killed this way.
                if (!t.killed && t.target != null && ReferenceEquals(t.target, targetOrId))
                {
                    n++;
                    Stop(t, complete);
                }
            }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = live.ToArray();
            foreach (Tween t in all)
            {
                Stop(t, complete);
            }
            return all.Length;
        }

        static void Stop(Tween t, bool complete)
        {
            if (t.killed)
            {
                return;
            }
            if (complete)
            {
                Start(t);
                t.apply(1);
            }
            t.killed = true;
            if (complete)
            {
                t.onComplete?.Invoke();
            }
        }

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var t = new Tweener { target = target, duration = duration };
            T from = default;
            t.startup = () => from = get();
            t.apply = p => set(lerp(from, end, p));
            return Add(t);
        }

        internal static Tweener Add(Tweener t)
        {
            live.Add(t);
            return t;
        }

        static void Start(Tween t)
        {
            if (!t.started)
            {
                t.started = true;
                t.startup?.Invoke();
            }
        }

        static void Update()
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    continue;
                }
                try
                {
                    Advance(t, Time.deltaTime);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a failing tween is dropped and reported, the frame goes on.
                    t.killed = true;
                    Debug.LogWarning(e);
                }
            }
            live.RemoveAll(t => t.killed);
        }

        static void Advance(Tween t, float dt)
        {
            Start(t);
            int cycle = t.done;
            bool end = false;
            float r = 1;
            t.elapsed += dt;
            if (t.elapsed >= t.duration)
            {
                t.done++;
                end = t.loops >= 0 && t.done >= t.loops;
                t.elapsed = t.duration > 0 ? t.elapsed % t.duration : 0;
            }
            else
            {
                r = t.elapsed / t.duration;
            }
            if (t.loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                r = 1 - r;
            }
            t.apply(Eval(t.ease, r));
            t.onUpdate?.Invoke();
            if (end && !t.killed)
            {
                t.killed = true;
                t.onComplete?.Invoke();
            }
        }

        // A simple curve per family: In is quadratic in, Out quadratic out, InOut both; Linear is straight.
        static float Eval(Ease e, float r)
        {
            // Unlike DOTween, each ease is reduced by its name to one quadratic curve. InCubic,
            // InExpo and InQuart all give r * r, and OutElastic, OutBack and OutBounce give plain
            // quadratic out, with no overshoot or bounce.
            string n = e.ToString();
            if (n.StartsWith("InOut"))
            {
                return r < 0.5f ? 2 * r * r : 1 - 2 * (1 - r) * (1 - r);
            }
            if (n.StartsWith("In"))
            {
                return r * r;
            }
            return n.StartsWith("Out") ? 1 - (1 - r) * (1 - r) : r;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypoint = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // Time-scale independence: the stand-in clock has one time, so nothing changes.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => t;
    }
}
