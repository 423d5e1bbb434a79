// Stand-in for the Unity engine's coroutine scheduler and yield instructions, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unlike Unity's, this is no IEnumerator. Coroutines reads keepWaiting directly instead.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Complete() { isDone = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, stopped;
        internal object wait;
        internal int startFrame;
        internal double until;
        internal bool endOfFrame;
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() => running.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine to its next yield; nested enumerators run at once, in place.
        static void Advance(Coroutine co)
        {
            co.wait = null; co.endOfFrame = false;
            while (!co.done && !co.stopped)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex); Finish(co); return; }
                if (co.stopped) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.startFrame = Time.frameCount;
                if (y is CustomYieldInstruction cy)
                {
                    if (cy.keepWaiting) { co.wait = cy; return; }
                    continue;
                }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.wait = y; return; }
                if (y is WaitForSeconds ws) co.until = Time.timeD + ws.seconds;
                co.wait = y;
                return;
            }
        }

        // Whoever waits on this coroutine resumes at once, as in the engine.
        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
            foreach (var w in running.ToArray())
                if (w.wait == co && !w.done && !w.stopped) Advance(w);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return Time.frameCount > co.startFrame && Time.timeD >= co.until - 1e-6;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return Time.frameCount > co.startFrame;
            }
        }

        internal static void Step()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done || co.stopped || co.endOfFrame) continue;
                bool ready;
                try { ready = Ready(co); }
                catch (Exception ex) { Engine.LogException(ex); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }

        internal static void EndOfFrame()
        {
            foreach (var co in running.ToArray())
                if (!co.done && !co.stopped && co.endOfFrame) Advance(co);
        }

        // A stopped coroutine never finishes: whoever waits on it keeps waiting, as in the engine.
        static void StopOne(Coroutine co) { co.stopped = true; running.Remove(co); }

        internal static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c != null && running.Contains(c)) StopOne(c);
        }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (var co in running.ToArray())
                if (co.owner == (object)owner && co.root == routine) StopOne(co);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = running.Count - 1; i >= 0; i--)
                if (running[i].owner == (object)owner) { running[i].stopped = true; running.RemoveAt(i); }
        }
    }
}
