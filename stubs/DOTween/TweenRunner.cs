// Stand-in for the DOTween tween library (DG.Tweening): the engine stand-in's frame loop drives it.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>Holds every live tween; the engine stand-in calls Tick once a frame and Reset on its own Reset.</summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> live = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            live.Add(tween);
            return tween;
        }

        /// <summary>Advances the tweens that existed when the tick began (those made during it start on the next one).</summary>
        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in live.ToArray()) tween.Advance(deltaTime);
            live.RemoveAll(t => !t.alive);
        }

        internal static void Reset() { live.Clear(); }

        /// <summary>Kills the live tweens of that target.</summary>
        internal static void Kill(object target)
        {
            foreach (Tween tween in live)
                if (ReferenceEquals(tween.target, target)) tween.alive = false;
        }
    }
}
