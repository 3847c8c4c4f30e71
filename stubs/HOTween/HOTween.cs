// Stand-in for HOTween (Holoville.HOTween): tweens of a target's properties by reflection, played as the DOTween stand-in's tweens on the stand-in engine's frames, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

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

    // Each is the DOTween ease of the same curve.
    public enum EaseType
    {
        Linear = (int)Ease.Linear,
        EaseInOutSine = (int)Ease.InOutSine,
        EaseOutQuad = (int)Ease.OutQuad,
        EaseOutExpo = (int)Ease.OutExpo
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

        // Relative if either this or the plugin says so.
        public TweenParms Prop(string propertyName, object endValueOrPlugin, bool isRelative = false)
        {
            ABSTweenPlugin plugin = endValueOrPlugin as ABSTweenPlugin;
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

    // A DOTween stand-in tween (delay, loops, ease, time, completion) that moves the named properties or fields of its target.
    public class Tweener : Tween
    {
        internal sealed class Property
        {
            internal readonly string name;
            internal readonly ABSTweenPlugin plugin;
            internal readonly bool relative;
            internal PropertyInfo property;
            internal FieldInfo field;
            internal Vector3 start;
            internal Vector3 end;

            internal Property(string name, ABSTweenPlugin plugin, bool relative)
            {
                this.name = name;
                this.plugin = plugin;
                this.relative = relative;
            }
        }

        readonly List<Property> props = new List<Property>();

        internal Tweener(object target, float duration, TweenParms parms) : base(target, duration)
        {
            delay = parms.delay;
            independentUpdate = parms.independentUpdate;
            loops = parms.loops;
            loopType = parms.loopType == LoopType.Restart ? DG.Tweening.LoopType.Restart
                : parms.loopType == LoopType.Incremental ? DG.Tweening.LoopType.Incremental : DG.Tweening.LoopType.Yoyo;
            yoyoInverse = parms.loopType == LoopType.YoyoInverse;
            ease = (Ease)parms.easeType;
            onComplete = parms.onComplete == null ? null : new TweenCallback(parms.onComplete);
            Type type = target.GetType();
            foreach (Property p in parms.props)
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

        Vector3 Get(Property p)
        {
            return (Vector3)(p.property != null ? p.property.GetValue(target) : p.field.GetValue(target));
        }

        internal override void Begin()
        {
            foreach (Property p in props)
            {
                p.start = Get(p);
                p.end = p.plugin.End(p.start, p.relative);
            }
        }

        internal override void Apply(float t, int loop)
        {
            foreach (Property p in props)
            {
                Vector3 value = p.plugin.Value(Get(p), p.start, p.end, loop + t);
                if (p.property != null)
                {
                    p.property.SetValue(target, value);
                }
                else
                {
                    p.field.SetValue(target, value);
                }
            }
        }
    }

    public static class HOTween
    {
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            return new Tweener(target, duration, parms);
        }

        public static int Kill(object target)
        {
            return DOTween.Kill(target);
        }
    }
}
