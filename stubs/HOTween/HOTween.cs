// Stand-in for HOTween (Holoville.HOTween): tweens of a target's properties by reflection, played as the DOTween stand-in's tweens on the stand-in engine's frames, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    // Update: on scaled time, once a frame.
    public enum UpdateType
    {
        Update
    }

    public enum LoopType
    {
        Restart,
        YoyoInverse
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
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onComplete;

        // Relative if either this or the plugin says so.
        public TweenParms Prop(string propertyName, object endValueOrPlugin, bool isRelative = false)
        {
            // Only a plugin is accepted as the end value here, and a plain value throws. HOTween
            // itself also takes plain end values such as a Vector3 or a float.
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

    // A DOTween stand-in tween (delay, loops, ease, time, completion) that moves the named properties of its target.
    public class Tweener : Tween
    {
        internal sealed class Property
        {
            internal readonly string name;
            internal readonly ABSTweenPlugin plugin;
            internal readonly bool relative;
            internal PropertyInfo property;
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
            loops = parms.loops;
            yoyoInverse = parms.loopType == LoopType.YoyoInverse;
            loopType = yoyoInverse ? DG.Tweening.LoopType.Yoyo : DG.Tweening.LoopType.Restart;
            ease = (Ease)parms.easeType;
            onComplete = parms.onComplete == null ? null : new TweenCallback(parms.onComplete);
            Type type = target.GetType();
            foreach (Property p in parms.props)
            {
                Property prop = new Property(p.name, p.plugin, p.relative);
                prop.property = type.GetProperty(p.name, BindingFlags.Public | BindingFlags.Instance);
                if (prop.property == null)
                {
                    Debug.LogError("HOTween: " + type.Name + " has no property named " + p.name);
                    continue;
                }
                props.Add(prop);
            }
        }

        Vector3 Get(Property p)
        {
            // Only Vector3 properties work in this stub, because the value is cast to Vector3.
            // HOTween also tweens floats, colours and other types.
            return (Vector3)p.property.GetValue(target);
        }

        internal override void Begin()
        {
            foreach (Property p in props)
            {
                p.start = Get(p);
                p.end = p.plugin.End(p.start, p.relative);
            }
        }

        internal override void Apply(float t)
        {
            foreach (Property p in props)
            {
                p.property.SetValue(target, p.plugin.Value(Get(p), p.start, p.end, t));
            }
        }
    }

    public static class HOTween
    {
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return new Tweener(target, duration, parms);
        }

        public static void Kill(object target)
        {
            DOTween.Kill(target);
        }
    }
}
