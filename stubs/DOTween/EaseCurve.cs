// Stand-in for the DOTween tween library (DG.Tweening): the easing formulas of the Ease values used.
using System;

namespace DG.Tweening
{
    internal static class EaseCurve
    {
        const float Back = 1.70158f;

        /// <summary>Maps the run's fraction t (0..1) to the eased fraction.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * (float)Math.Pow(t, 5) : 1 - 16 * (float)Math.Pow(1 - t, 5);
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: { float u = t - 1; return 1 + u * u * ((Back + 1) * u + Back); }
                case Ease.OutBounce: return Bounce(t);
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
                // Any other Ease runs linear in this stub, while DOTween gives each its own curve.
                default: return t;
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
