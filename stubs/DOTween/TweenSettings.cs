// Stand-in for DOTween (DG.Tweening): the chained settings and the eases, written from the scripts' calls.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only six eases exist here, with Linear first. DOTween's Ease enum begins with Unset and
    /// lists many more curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        InBack,
        OutBack,
        OutExpo
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        // loops -1: for ever.
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            tween.loopType = loopType;
            return tween;
        }

        // true: runs on unscaled time, so also while Time.timeScale is 0.
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            if (!tween.started)
            {
                tween.delay = delay;
            }
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    // The standard easing curves of t in [0, 1]; the Back ones overshoot.
    internal static class Eases
    {
        /// <summary>
        /// The Back overshoot is fixed here. DOTween's SetEase also has an overload that takes the
        /// overshoot.
        /// </summary>
        const double Back = 1.70158;

        internal static float Evaluate(Ease ease, float time)
        {
            double t = time;
            switch (ease)
            {
                case Ease.Linear:
                    return time;
                case Ease.InOutSine:
                    return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.OutQuad:
                    return (float)(1 - (1 - t) * (1 - t));
                case Ease.InBack:
                    return (float)((Back + 1) * t * t * t - Back * t * t);
                case Ease.OutBack:
                    return (float)(1 + (Back + 1) * Math.Pow(t - 1, 3) + Back * Math.Pow(t - 1, 2));
                case Ease.OutExpo:
                    return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
                default:
                    return time;
            }
        }
    }
}
