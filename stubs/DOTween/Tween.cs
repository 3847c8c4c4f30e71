// Stand-in for DOTween (DG.Tweening): tweens that run on the stand-in engine's frames, written from the scripts' calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    // A tween waits its delay, takes its start value, then plays its loops, one step per engine tick.
    public abstract class Tween
    {
        const double Epsilon = 1e-5;

        internal readonly object target;
        internal readonly float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal bool yoyoInverse;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool active = true;
        double elapsed;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            Tweens.Add(this);
        }

        // Begin takes the start value; Apply shows start + (end - start) * t, t being the eased time.
        internal abstract void Begin();

        internal abstract void Apply(float t);

        internal bool TargetGone
        {
            get
            {
                Object unityTarget = target as Object;
                return !ReferenceEquals(unityTarget, null) && unityTarget == null;
            }
        }

        internal void Step()
        {
            if (TargetGone)
            {
                active = false;
                return;
            }
            elapsed += independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            double played = elapsed - delay;
            if (played < -Epsilon)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            if (loops >= 0 && (duration <= 0 || played >= (double)duration * loops - Epsilon))
            {
                active = false;
                // The end of the last loop: back at the start after an even number of yoyo loops.
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            if (duration <= 0)
            {
                Apply(1);
                return;
            }
            int loop = (int)Math.Floor(played / duration);
            float u = Mathf.Clamp01((float)((played - (double)loop * duration) / duration));
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                // yoyoInverse (HOTween's YoyoInverse): the way back eases as the way out does, instead of retracing it.
                Apply(yoyoInverse ? 1 - Eases.Evaluate(ease, u) : Eases.Evaluate(ease, 1 - u));
            }
            else
            {
                Apply(Eases.Evaluate(ease, u));
            }
        }
    }

    // A tween of a property of a target (DO... shortcuts).
    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration)
        {
        }
    }

    // The running tweens, stepped on the engine's tick after the scripts' Update; a quit drops them all.
    internal static class Tweens
    {
        static readonly List<Tween> running = new List<Tween>();

        static Tweens()
        {
            Player.tick += Tick;
            Player.quitting += Clear;
        }

        internal static void Add(Tween tween)
        {
            running.Add(tween);
        }

        static void Tick()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                try
                {
                    tween.Step();
                }
                catch (Exception e)
                {
                    tween.active = false;
                    Debug.LogException(e);
                }
            }
            running.RemoveAll(tween => !tween.active);
        }

        static void Clear()
        {
            foreach (Tween tween in running)
            {
                tween.active = false;
            }
            running.Clear();
        }

        internal static void Kill(object target)
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.active && tween.target != null && ReferenceEquals(tween.target, target))
                {
                    tween.active = false;
                    running.Remove(tween);
                }
            }
        }
    }

    public static class DOTween
    {
        // The scripts never ask to complete the tweens they kill.
        public static void Kill(object target, bool complete = false)
        {
            // complete is ignored here, unlike DOTween, which with true first brings the tweens to
            // their end and calls their OnComplete; here they just stop.
            Tweens.Kill(target);
        }
    }

    public static class DOVirtual
    {
        // On unscaled time, as DOTween's default ignoreTimeScale.
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return new DelayedCallTween(delay) { onComplete = callback, independentUpdate = true, ease = Ease.Linear };
        }
    }

    // A tween without target or value: its duration is the delay, its OnComplete the call.
    internal sealed class DelayedCallTween : Tween
    {
        internal DelayedCallTween(float delay) : base(null, delay)
        {
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float t)
        {
        }
    }
}
