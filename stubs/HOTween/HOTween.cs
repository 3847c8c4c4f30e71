// Stand-in for HOTween (Holoville.HOTween): tweens of a target's properties by reflection that run on the stand-in engine's frames, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Holoville.HOTween
{
    // Update, LateUpdate and FixedUpdate all play on scaled time, once a frame.
    public enum UpdateType
    {
        Update,
        LateUpdate,
        FixedUpdate,
        TimeScaleIndependentUpdate
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        YoyoInverse,
        Incremental
    }

    public enum EaseType
    {
        Linear,
        EaseInOutSine,
        EaseOutQuad,
        EaseOutExpo
    }

    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public class TweenParms
    {
        internal readonly List<Tweener.Property> props = new List<Tweener.Property>();
        internal float delay;
        internal bool independentUpdate;
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onComplete;

        // endValueOrPlugin: a plugin, or a Vector3 end value; relative if either this or the plugin says so.
        public TweenParms Prop(string propertyName, object endValueOrPlugin, bool isRelative = false)
        {
            ABSTweenPlugin plugin = endValueOrPlugin as ABSTweenPlugin;
            if (plugin == null && endValueOrPlugin is Vector3)
            {
                plugin = new PlugVector3((Vector3)endValueOrPlugin);
            }
            if (plugin == null)
            {
                throw new ArgumentException("HOTween stand-in: unsupported end value for " + propertyName + ": " + endValueOrPlugin);
            }
            props.Add(new Tweener.Property(propertyName, plugin, isRelative || plugin.isRelative));
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParms UpdateType(UpdateType updateType)
        {
            independentUpdate = updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate;
            return this;
        }

        // loops -1: for ever.
        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            this.loopType = loopType;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            onComplete = function;
            return this;
        }
    }

    // A tween waits its delay, reads its properties' start values, then plays its loops, one step per engine tick.
    public class Tweener
    {
        const double Epsilon = 1e-5;

        internal sealed class Property
        {
            internal readonly string name;
            internal readonly ABSTweenPlugin plugin;
            internal readonly bool relative;
            internal PropertyInfo property;
            internal FieldInfo field;
            internal object start;
            internal object end;

            internal Property(string name, ABSTweenPlugin plugin, bool relative)
            {
                this.name = name;
                this.plugin = plugin;
                this.relative = relative;
            }
        }

        internal readonly object target;
        internal bool active = true;
        readonly float duration;
        readonly TweenParms parms;
        readonly List<Property> props = new List<Property>();
        bool started;
        double elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            Type type = target.GetType();
            foreach (Tweener.Property p in parms.props)
            {
                Property prop = new Property(p.name, p.plugin, p.relative);
                prop.property = type.GetProperty(p.name, BindingFlags.Public | BindingFlags.Instance);
                prop.field = prop.property == null ? type.GetField(p.name, BindingFlags.Public | BindingFlags.Instance) : null;
                if (prop.property == null && prop.field == null)
                {
                    Debug.LogError("HOTween: " + type.Name + " has no property or field named " + p.name);
                    continue;
                }
                props.Add(prop);
            }
        }

        internal bool TargetGone
        {
            get
            {
                Object unityTarget = target as Object;
                return !ReferenceEquals(unityTarget, null) && unityTarget == null;
            }
        }

        object Get(Property p)
        {
            return p.property != null ? p.property.GetValue(target) : p.field.GetValue(target);
        }

        void Set(Property p, object value)
        {
            if (p.property != null)
            {
                p.property.SetValue(target, value);
            }
            else
            {
                p.field.SetValue(target, value);
            }
        }

        // amount: 0 the start value, 1 the end value, n + t on the n-th incremental loop.
        void Apply(float amount)
        {
            foreach (Property p in props)
            {
                Set(p, p.plugin.Value(Get(p), p.start, p.end, amount));
            }
        }

        internal void Step()
        {
            if (TargetGone)
            {
                active = false;
                return;
            }
            elapsed += parms.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            double played = elapsed - parms.delay;
            if (played < -Epsilon)
            {
                return;
            }
            if (!started)
            {
                started = true;
                foreach (Property p in props)
                {
                    p.start = Get(p);
                    p.end = p.plugin.End(p.start, p.relative);
                }
            }
            int loops = parms.loops;
            LoopType loopType = parms.loopType;
            if (loops >= 0 && (duration <= 0 || played >= (double)duration * loops - Epsilon))
            {
                active = false;
                int last = loops - 1;
                bool back = (loopType == LoopType.Yoyo || loopType == LoopType.YoyoInverse) && last % 2 == 1;
                Apply(back ? 0 : loopType == LoopType.Incremental ? last + 1 : 1);
                if (parms.onComplete != null)
                {
                    try
                    {
                        parms.onComplete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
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
                Apply(Evaluate(parms.easeType, 1 - u));
            }
            else if (loopType == LoopType.YoyoInverse && loop % 2 == 1)
            {
                Apply(1 - Evaluate(parms.easeType, u));
            }
            else
            {
                Apply((loopType == LoopType.Incremental ? loop : 0) + Evaluate(parms.easeType, u));
            }
        }

        static float Evaluate(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseInOutSine:
                    return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case EaseType.EaseOutQuad:
                    return 1 - (1 - t) * (1 - t);
                case EaseType.EaseOutExpo:
                    return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
                default:
                    return t;
            }
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();

        static HOTween()
        {
            Player.tick += Tick;
            Player.quitting += Clear;
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            Tweener tweener = new Tweener(target, duration, parms);
            running.Add(tweener);
            return tweener;
        }

        public static int Kill(object target)
        {
            int killed = 0;
            foreach (Tweener tweener in running.ToArray())
            {
                if (tweener.active && ReferenceEquals(tweener.target, target))
                {
                    tweener.active = false;
                    running.Remove(tweener);
                    killed++;
                }
            }
            return killed;
        }

        static void Tick()
        {
            foreach (Tweener tweener in running.ToArray())
            {
                if (!tweener.active)
                {
                    continue;
                }
                try
                {
                    tweener.Step();
                }
                catch (Exception e)
                {
                    tweener.active = false;
                    Debug.LogException(e);
                }
            }
            running.RemoveAll(tweener => !tweener.active);
        }

        static void Clear()
        {
            foreach (Tweener tweener in running)
            {
                tweener.active = false;
            }
            running.Clear();
        }
    }
}
