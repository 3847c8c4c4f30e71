// Stand-in for DOTween (DG.Tweening): the chained settings and the eases, written from the scripts' calls.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack,
        InOutBack,
        InExpo,
        OutExpo,
        InOutExpo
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
        const double Back = 1.70158;
        const double BackInOut = Back * 1.525;

        internal static float Evaluate(Ease ease, float time)
        {
            double t = time;
            switch (ease)
            {
                case Ease.Linear:
                    return time;
                case Ease.InSine:
                    return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine:
                    return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.InQuad:
                    return (float)(t * t);
                case Ease.OutQuad:
                    return (float)(1 - (1 - t) * (1 - t));
                case Ease.InOutQuad:
                    return (float)(t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2);
                case Ease.InCubic:
                    return (float)(t * t * t);
                case Ease.OutCubic:
                    return (float)(1 - Math.Pow(1 - t, 3));
                case Ease.InOutCubic:
                    return (float)(t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(-2 * t + 2, 3) / 2);
                case Ease.InBack:
                    return (float)((Back + 1) * t * t * t - Back * t * t);
                case Ease.OutBack:
                    return (float)(1 + (Back + 1) * Math.Pow(t - 1, 3) + Back * Math.Pow(t - 1, 2));
                case Ease.InOutBack:
                    return (float)(t < 0.5
                        ? Math.Pow(2 * t, 2) * ((BackInOut + 1) * 2 * t - BackInOut) / 2
                        : (Math.Pow(2 * t - 2, 2) * ((BackInOut + 1) * (2 * t - 2) + BackInOut) + 2) / 2);
                case Ease.InExpo:
                    return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo:
                    return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
                case Ease.InOutExpo:
                    return t <= 0 ? 0 : t >= 1 ? 1 : (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
                default:
                    return time;
            }
        }
    }
}
