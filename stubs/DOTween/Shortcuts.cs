// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on transforms, images and components, written from the scripts' calls.
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public enum RotateMode
    {
        FastBeyond360
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new VectorTweener(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        /// <summary>
        /// There is no fadeOut parameter here. The shake always dies away, as DOTween's does with
        /// its default fadeOut of true.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            return new ShakeScaleTweener(target, duration, strength, vibrato, randomness);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new VectorTweener(target, duration, () => new Vector3(target.localPosition.x, 0, 0), v =>
            {
                Vector3 p = target.localPosition;
                p.x = v.x;
                target.localPosition = p;
            }, new Vector3(endValue, 0, 0));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new VectorTweener(target, duration, () => new Vector3(0, target.localPosition.y, 0), v =>
            {
                Vector3 p = target.localPosition;
                p.y = v.y;
                target.localPosition = p;
            }, new Vector3(0, endValue, 0));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new RotateTweener(target, duration, endValue);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new VectorTweener(target, duration, () => new Vector3(target.fillAmount, 0, 0), v => target.fillAmount = v.x, new Vector3(Mathf.Clamp01(endValue), 0, 0));
        }

        /// <summary>
        /// This returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns
        /// how many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }
    }

    // A value read and written through a getter and a setter (a float rides in x).
    internal sealed class VectorTweener : Tweener
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        Vector3 startValue;

        internal VectorTweener(object target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
        }

        internal override void Begin()
        {
            startValue = getter();
        }

        internal override void Apply(float t)
        {
            setter(t == 1 ? endValue : t == 0 ? startValue : startValue + (endValue - startValue) * t);
        }
    }

    // FastBeyond360: the angles go from the start's to the end values, so a full turn spins once.
    internal sealed class RotateTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3 endValue;
        Vector3 startAngles;

        internal RotateTweener(Transform target, float duration, Vector3 endValue) : base(target, duration)
        {
            transform = target;
            this.endValue = endValue;
        }

        internal override void Begin()
        {
            startAngles = transform.eulerAngles;
        }

        internal override void Apply(float t)
        {
            transform.rotation = Quaternion.Euler(startAngles + (endValue - startAngles) * t);
        }
    }

    // Shakes localScale around its start value: vibrato kicks to alternating sides, each turned by up to randomness degrees,
    // shrinking from strength to nothing, then back on the start value.
    internal sealed class ShakeScaleTweener : Tweener
    {
        readonly Transform transform;
        readonly float strength;
        readonly int vibrato;
        readonly float randomness;
        Vector3 startValue;
        Vector3[] path;

        internal ShakeScaleTweener(Transform target, float duration, float strength, int vibrato, float randomness) : base(target, duration)
        {
            transform = target;
            this.strength = strength;
            this.vibrato = Math.Max(vibrato, 1);
            this.randomness = randomness;
        }

        internal override void Begin()
        {
            startValue = transform.localScale;
            path = new Vector3[vibrato + 2];
            Vector3 side = -Vector3.one;
            for (int k = 1; k <= vibrato; k++)
            {
                side = -side;
                Quaternion turn = Quaternion.AngleAxis(Random.Range(-randomness, randomness), Random.insideUnitSphere);
                path[k] = turn * side * (strength * (vibrato - k + 1) / vibrato);
            }
        }

        internal override void Apply(float t)
        {
            t = Mathf.Clamp01(t);
            if (t >= 1 || t <= 0)
            {
                transform.localScale = startValue;
                return;
            }
            float position = t * (vibrato + 1);
            int i = Math.Min((int)position, vibrato);
            transform.localScale = startValue + Vector3.Lerp(path[i], path[i + 1], position - i);
        }
    }
}
