// Stand-in for DOTween's TweenSettingsExtensions and shortcut extensions (ShortcutExtensions, DOTweenModuleUI.DOFade).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float p, bool snapping)
        {
            float v = a + (b - a) * p;
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p, bool snapping)
        {
            return new Vector3(Lerp(a.x, b.x, p, snapping), Lerp(a.y, b.y, p, snapping), Lerp(a.z, b.z, p, snapping));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 s = Vector3.zero;
            return DOTween.Add(target, duration, () => s = target.position, p => target.position = Lerp(s, endValue, p, snapping));
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float s = 0f;
            return DOTween.Add(target, duration, () => s = target.position.x, p =>
            {
                Vector3 v = target.position;
                v.x = Lerp(s, endValue, p, snapping);
                target.position = v;
            });
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float s = 0f;
            return DOTween.Add(target, duration, () => s = target.position.y, p =>
            {
                Vector3 v = target.position;
                v.y = Lerp(s, endValue, p, snapping);
                target.position = v;
            });
        }

        /// <summary>
        /// DOTween's DOLocalMove and DOLocalMoveX also take an optional snapping flag; this stub
        /// has none, so local positions are never rounded.
        /// </summary>
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 s = Vector3.zero;
            return DOTween.Add(target, duration, () => s = target.localPosition, p => target.localPosition = Lerp(s, endValue, p, false));
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float s = 0f;
            return DOTween.Add(target, duration, () => s = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                v.x = Lerp(s, endValue, p, false);
                target.localPosition = v;
            });
        }

        /// <summary>
        /// In DOTween this shortcut returns a Sequence and takes an optional snapping flag; here it
        /// is a single Tween that never rounds.
        /// </summary>
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 s = Vector3.zero;
            int jumps = Math.Max(numJumps, 1);
            return DOTween.Add(target, duration, () => s = target.position, p =>
            {
                Vector3 v = Lerp(s, endValue, p, false);
                float f = p * jumps - (float)Math.Floor(p * jumps);
                v.y += jumpPower * 4f * f * (1f - f);
                target.position = v;
            });
        }

        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            List<Vector3> pts = null;
            return DOTween.Add(target, duration, () => pts = PathPoints(target.position, path, pathType), p => target.position = Along(pts, p));
        }

        static List<Vector3> PathPoints(Vector3 start, Vector3[] path, PathType type)
        {
            List<Vector3> w = new List<Vector3> { start };
            foreach (Vector3 v in path)
            {
                if ((v - w[w.Count - 1]).magnitude > 1e-4f)
                {
                    w.Add(v);
                }
            }
            int n = w.Count;
            if (type != PathType.CatmullRom || n < 3)
            {
                return w;
            }
            List<Vector3> r = new List<Vector3> { start };
            for (int i = 0; i < n - 1; i++)
            {
                Vector3 a = i > 0 ? w[i - 1] : w[0] * 2f - w[1], b = w[i], c = w[i + 1];
                Vector3 d = i + 2 < n ? w[i + 2] : w[n - 1] * 2f - w[n - 2];
                for (int k = 1; k <= 10; k++)
                {
                    float t = k / 10f;
                    r.Add((b * 2f + (c - a) * t + (a * 2f - b * 5f + c * 4f - d) * (t * t) + (b * 3f - a - c * 3f + d) * (t * t * t)) * 0.5f);
                }
            }
            return r;
        }

        static Vector3 Along(List<Vector3> pts, float p)
        {
            float total = 0f;
            for (int i = 0; i < pts.Count - 1; i++)
            {
                total += (pts[i + 1] - pts[i]).magnitude;
            }
            float d = Math.Clamp(p, 0f, 1f) * total;
            for (int i = 0; i < pts.Count - 1; i++)
            {
                float l = (pts[i + 1] - pts[i]).magnitude;
                if (d <= l && l > 0f)
                {
                    return Lerp(pts[i], pts[i + 1], d / l, false);
                }
                d -= l;
            }
            return pts[pts.Count - 1];
        }

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion s = Quaternion.identity;
            return DOTween.Add(target, duration, () => s = Quaternion.Euler(target.eulerAngles), p => target.rotation = Quaternion.Slerp(s, endValue, p));
        }

        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            Vector3 s = Vector3.zero;
            Vector3[] o = null;
            Tween tween = DOTween.Add(target, duration, () =>
            {
                s = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                o = new Vector3[n + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < n; i++)
                {
                    float m = fadeOut ? strength * (n - i) / n : strength;
                    o[i] = Vector3.RotateZ(Vector3.right, angle) * m;
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                }
            }, p =>
            {
                float x = Math.Clamp(p, 0f, 1f) * (o.Length - 1);
                int i = Math.Min((int)x, o.Length - 2);
                target.localPosition = Lerp(s + o[i], s + o[i + 1], x - i, snapping);
            });
            return tween.SetEase(Ease.Linear);
        }

        /// <summary>
        /// DOTween's DOKill also takes an optional complete flag that sends tweens to their end
        /// before killing them; this stub has no such option and only removes them.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTween.ForTarget(target, DOTween.Remove);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, t => t.paused = true);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.ForTarget(target, t => t.paused = false);
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            float s = 0f;
            return DOTween.Add(target, duration, () => s = target.color.a, p =>
            {
                Color c = target.color;
                c.a = Lerp(s, endValue, p, false);
                target.color = c;
            });
        }
    }
}
