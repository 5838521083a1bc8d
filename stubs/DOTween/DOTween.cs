// Stand-in for DOTween's core (Tween, DOTween, Ease, LoopType, PathType, callbacks): tweens advanced by Engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only six easings; DOTween's Ease has many more, such as InQuad and OutBounce.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutBack,
        OutCubic,
        OutQuint,
        OutSine
    }

    /// <summary>
    /// DOTween also offers LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal float delay;
        internal float time;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease? ease;
        internal bool unscaled;
        internal bool started;
        internal bool paused;
        internal bool killed;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;

        internal Tween()
        {
        }

        internal static float Evaluate(Ease? ease, float t)
        {
            float u = 1f - t;
            switch (ease)
            {
                case null:
                    return 1f - u * u;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
                case Ease.OutBack:
                    return 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f);
                case Ease.OutCubic:
                    return 1f - u * u * u;
                case Ease.OutQuint:
                    return 1f - u * u * u * u * u;
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2.0);
                default:
                    return t;
            }
        }

        internal bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            if (target != null && o == null)
            {
                return true;
            }
            UnityEngine.Component c = target as UnityEngine.Component;
            return c != null && c.gameObject == null;
        }

        void Start()
        {
            started = true;
            startup?.Invoke();
        }

        void Finish()
        {
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            apply(Evaluate(ease, back ? 0f : 1f));
        }

        // Returns true when the tween has finished (it is then removed and its OnComplete called).
        internal bool Update(float dt)
        {
            time += dt;
            if (time < delay)
            {
                return false;
            }
            if (!started)
            {
                Start();
            }
            float local = time - delay;
            if (duration <= 0f || (loops >= 0 && local >= duration * Math.Max(loops, 1) - 1e-5f))
            {
                Finish();
                return true;
            }
            int cycle = (int)Math.Floor(local / duration);
            float f = (local - cycle * duration) / duration;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                f = 1f - f;
            }
            apply(Evaluate(ease, f));
            return false;
        }

        internal void Complete()
        {
            if (!started)
            {
                Start();
            }
            Finish();
        }

        internal bool Dead()
        {
            if (!killed && TargetGone())
            {
                DOTween.Remove(this);
            }
            return killed;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(object target, float duration, Action startup, Action<float> apply)
        {
            Tween t = new Tween();
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.killed = true;
            tweens.Remove(t);
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.paused || t.Dead())
                {
                    continue;
                }
                try
                {
                    if (t.Update(t.unscaled ? unscaledDeltaTime : deltaTime))
                    {
                        Remove(t);
                        t.onComplete?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    Remove(t);
                    UnityEngine.Engine.Report(e);
                }
            }
        }

        internal static void Reset()
        {
            foreach (Tween t in tweens)
            {
                t.killed = true;
            }
            tweens.Clear();
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !(object.Equals(t.id, targetOrId) || object.Equals(t.target, targetOrId)))
                {
                    continue;
                }
                n++;
                bool gone = t.TargetGone();
                Remove(t);
                if (complete && !gone)
                {
                    t.Complete();
                    t.onComplete?.Invoke();
                }
            }
            return n;
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float s = 0f;
            return Add(null, duration, () => s = getter(), p => setter(s + (endValue - s) * p));
        }
    }
}
