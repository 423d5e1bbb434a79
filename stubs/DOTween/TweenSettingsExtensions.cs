// Stand-in for the DOTween tween library (DG.Tweening): the chained settings this project's callers use.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>Seconds to wait before it starts (its start values are read after the wait).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>loops: how many runs, -1 for endless (then OnComplete never comes).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Path tweens: turns the target so its forwardDirection points lookAhead (fraction of the path) ahead.</summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3 forwardDirection)
        {
            t.lookAt = true;
            t.lookAhead = lookAhead;
            t.lookForward = forwardDirection;
            return t;
        }

        public static Sequence AppendInterval(this Sequence s, float interval) { return s.Add(s.duration + interval, null, null); }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Add(s.duration, null, callback); }
    }
}
