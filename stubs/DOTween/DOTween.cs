// Stand-in for the DOTween tweening plugin (DG.Tweening): the runner, tweens and their settings.
// Not DOTween's code; written for this project. Tweens advance on the engine's frame time (EngineHost.OnFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        LocalAxisAdd
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenRunner.Add(new ValueTweener<int>(null, () => getter(), x => setter(x), endValue, duration,
                (a, b, p) => (int)Math.Round(a + (b - a) * (double)p, MidpointRounding.AwayFromZero)));
        }

        /// <summary>
        /// Kills every tween, completing each first when complete is set; returns how many were alive.
        /// </summary>
        public static int KillAll(bool complete = false)
        {
            return TweenRunner.KillAll(complete);
        }
    }

    /// <summary>
    /// A running tween. It is removed once complete or killed, after which IsActive() is false.
    /// </summary>
    public abstract class Tween
    {
        // Tiny tolerance so that summed frame steps reach the duration despite float rounding.
        private const float Epsilon = 1e-4f;

        internal UnityEngine.Object target;
        internal bool hasTarget;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal int completedLoops;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool active = true;

        /// <summary>Reads the start value (and works out the end value if it depends on it).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at an eased position: 0 = start, 1 = end exactly.</summary>
        internal abstract void Apply(float position);

        /// <summary>Moves start and end on by one change (Incremental loops).</summary>
        internal abstract void Increment();

        internal void Advance(float deltaTime)
        {
            if (hasTarget && target == null)
            {
                active = false;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
                Call(onStart);
                if (!active)
                {
                    return;
                }
            }
            elapsed += deltaTime;
            while (active)
            {
                if (duration > 0f && elapsed < duration - Epsilon)
                {
                    Apply(Evaluate(ease, elapsed / duration));
                    return;
                }
                Apply(1f);
                completedLoops++;
                if (duration <= 0f || (loops >= 0 && completedLoops >= loops))
                {
                    active = false;
                    Call(onComplete);
                    return;
                }
                elapsed -= duration;
                if (loopType == LoopType.Incremental)
                {
                    Increment();
                }
                if (elapsed < Epsilon)
                {
                    // The loop ended on this update: the next loop starts moving on the next one.
                    elapsed = 0f;
                    return;
                }
            }
        }

        internal void DoKill(bool complete)
        {
            if (!active)
            {
                return;
            }
            active = false;
            if (complete)
            {
                if (!started)
                {
                    started = true;
                    Startup();
                }
                Apply(1f);
                Call(onComplete);
            }
        }

        private static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            const float s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutBack:
                    {
                        float u = t * 2f;
                        if (u < 1f)
                        {
                            return 0.5f * (u * u * ((s2 + 1f) * u - s2));
                        }
                        u -= 2f;
                        return 0.5f * (u * u * ((s2 + 1f) * u + s2) + 2f);
                    }
                default:
                    return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// Tweens one value of type T through a getter and a setter. The start value is read on the first
    /// update; endFromStart (optional) works out the end value from it (relative rotations).
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T> endFromStart;
        private T start;
        private T end;

        internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T> endFromStart = null)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endFromStart = endFromStart;
            this.duration = duration;
            end = endValue;
        }

        internal override void Startup()
        {
            start = getter();
            if (endFromStart != null)
            {
                end = endFromStart(start);
            }
        }

        internal override void Apply(float position)
        {
            if (position == 1f)
            {
                setter(end);
            }
            else if (position == 0f)
            {
                setter(start);
            }
            else
            {
                setter(lerp(start, end, position));
            }
        }

        internal override void Increment()
        {
            T next = lerp(start, end, 2f);
            start = end;
            end = next;
        }
    }

    /// <summary>
    /// The stand-in's own runner: keeps the live tweens and advances them once per engine frame.
    /// </summary>
    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner()
        {
            EngineHost.OnFrame += Update;
            EngineHost.OnReset += Clear;
        }

        internal static Tweener Add(Tweener tween)
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Tweens created during this update (e.g. in OnComplete) first move on the next one.
        /// </summary>
        private static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                try
                {
                    tween.Advance(Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.active = false;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int KillAll(bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active)
                {
                    count++;
                    tween.DoKill(complete);
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        private static void Clear()
        {
            foreach (Tween tween in tweens)
            {
                tween.active = false;
            }
            tweens.Clear();
        }
    }
}
