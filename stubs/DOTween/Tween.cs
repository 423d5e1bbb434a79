// Stand-in for the DOTween tween library (DG.Tweening): Tween, Tweener and Sequence, written from this project's callers.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// One animation: waits its delay, reads its start values, then runs its duration once per loop with
    /// its ease, and calls OnStart / OnComplete. It dies without callbacks when its target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onStart, onComplete;
        internal bool alive = true;
        bool started;
        double elapsed;

        internal Tween(object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
        }

        /// <summary>Reads the start values, once, when the delay is over.</summary>
        internal abstract void Startup();

        /// <summary>Draws the point of one run at the eased fraction e (0 start, 1 end).</summary>
        internal abstract void Goto(float e);

        /// <summary>Stops it where it is (the callers never ask to complete it).</summary>
        public void Kill(bool complete = false)
        {
            alive = false;
        }

        internal bool TargetGone()
        {
            // A shortcut made on a missing target dies at once, as one whose target was destroyed.
            return target is UnityEngine.Object o ? o == null : this is Tweener && target == null;
        }

        /// <summary>One tick of the runner: dt more seconds.</summary>
        internal void Advance(float dt)
        {
            if (!alive) return;
            if (TargetGone()) { alive = false; return; }
            elapsed += dt;
            if (elapsed < delay - 1e-5) return;
            Start();
            if (!alive) return;
            double t = Math.Max(0, elapsed - delay);
            if (loops >= 0 && t >= Span - delay - 1e-5) Finish();
            else Draw(t);
        }

        /// <summary>Delay plus every loop (infinite loops count as one).</summary>
        internal float Span => delay + duration * Math.Max(loops, 1);

        /// <summary>Drawn by a Sequence that holds it: t is the time since the Sequence reached it.</summary>
        internal void DrawAt(double t)
        {
            if (t < delay) return;
            Start();
            if (loops >= 0 && t >= Span) DrawLoop(Math.Max(loops, 1) - 1, 1);
            else Draw(t - delay);
        }

        void Start()
        {
            if (started) return;
            started = true;
            Startup();
            onStart?.Invoke();
        }

        void Finish()
        {
            DrawLoop(Math.Max(loops, 1) - 1, 1);
            alive = false;
            onComplete?.Invoke();
        }

        void Draw(double t)
        {
            if (duration <= 0) { DrawLoop(0, 1); return; }
            int loop = (int)(t / duration);
            DrawLoop(loop, t / duration - loop);
        }

        void DrawLoop(int loop, double u)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) u = 1 - u;
            Goto(EaseCurve.Evaluate(ease, (float)u));
        }
    }

    /// <summary>A tween of values of its target: startup reads the start values and returns what draws a point.</summary>
    public sealed class Tweener : Tween
    {
        internal Func<Action<float>> startup;
        internal bool lookAt;
        internal float lookAhead;
        internal UnityEngine.Vector3 lookForward;
        Action<float> draw;

        internal Tweener(object target, float duration, Ease ease, Func<Action<float>> startup) : base(target, duration, ease)
        {
            this.startup = startup;
        }

        internal override void Startup() { draw = startup(); }

        internal override void Goto(float e) { draw(e); }
    }

    /// <summary>A timeline of intervals, callbacks and inner tweens, linear unless eased.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        double drawn = -1;

        internal Sequence(object target) : base(target, 0, Ease.Linear) { }

        internal Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            items.Add((at, tween, callback));
            duration = Math.Max(duration, at + (tween != null ? tween.Span : 0));
            return this;
        }

        internal override void Startup() { }

        /// <summary>Draws every inner tween it has reached and calls the callbacks passed since the last draw.</summary>
        internal override void Goto(float e)
        {
            double time = (double)e * duration;
            foreach (var item in items)
            {
                if (!alive) return;
                if (item.tween != null && time >= item.at) item.tween.DrawAt(time - item.at);
                if (item.callback != null && drawn < item.at && item.at <= time + 1e-6) item.callback();
            }
            drawn = time;
        }
    }
}
