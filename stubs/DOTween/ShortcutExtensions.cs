// Stand-in for the DOTween tweening plugin (DG.Tweening): shortcut, setting and control extensions.
// Not DOTween's code; written for this project.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        private static Vector2 Lerp(Vector2 a, Vector2 b, float p)
        {
            return new Vector2(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        }

        private static Tweener Add<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue,
            float duration, Func<T, T, float, T> lerp, Func<T, T> endFromStart = null)
        {
            return TweenRunner.Add(new ValueTweener<T>(target, getter, setter, endValue, duration, lerp, endFromStart));
        }

        // The shortest way from one angle to another: -180..180 degrees.
        private static float ShortestDelta(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Add(target, () => target.localScale, v => target.localScale = v,
                new Vector3(endValue, endValue, endValue), duration, Lerp);
        }

        /// <summary>
        /// Tweens Euler angles. Fast: the shortest way to the target; FastBeyond360: straight to the
        /// target's angles; LocalAxisAdd: adds the angles to the local ones.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration,
            RotateMode mode = RotateMode.Fast)
        {
            switch (mode)
            {
                // LocalAxisAdd here adds the given angles to the local Euler angles and tweens
                // those numbers, unlike DOTween, which turns the object about its own local axes;
                // the two can end in different rotations when the object is already turned on
                // another axis.
                case RotateMode.LocalAxisAdd:
                    return Add(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue,
                        duration, Lerp, s => s + endValue);
                case RotateMode.FastBeyond360:
                    return Add(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue,
                        duration, Lerp);
                default:
                    return Add(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue,
                        duration, Lerp, s => new Vector3(s.x + ShortestDelta(s.x, endValue.x),
                            s.y + ShortestDelta(s.y, endValue.y), s.z + ShortestDelta(s.z, endValue.z)));
            }
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Add(target, () => target.position, v => target.position = snapping
                    ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z))
                    : v,
                endValue, duration, Lerp);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Add(target, () => target.position.x, x =>
                {
                    Vector3 p = target.position;
                    p.x = snapping ? (float)Math.Round(x) : x;
                    target.position = p;
                },
                endValue, duration, Lerp);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Add(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration,
                Lerp);
        }

        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return Add(target, () => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue,
                duration, Lerp);
        }

        /// <summary>
        /// Fades a UI Image or Text: tweens the alpha of its color.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Add(target, () => target.color.a, a =>
                {
                    Color c = target.color;
                    c.a = a;
                    target.color = c;
                },
                endValue, duration, Lerp);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Add(target, () => target.volume, v => target.volume = v, endValue, duration, Lerp);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
            }
            return t;
        }

        /// <summary>
        /// loops -1 = forever. Incremental moves start and end on by one change each loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween; with complete, it first jumps to the end value and fires OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.DoKill(complete);
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>
        /// This stub has no pausing, so IsPlaying gives the same answer as IsActive, unlike
        /// DOTween, where a paused tween is still active but not playing.
        /// </summary>
        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active;
        }
    }
}
