// Stand-in for Unity's coroutines: YieldInstruction, WaitForSeconds (scaled time), WaitForEndOfFrame,
// CustomYieldInstruction, AsyncOperation and Coroutine, with the scheduler the engine loop runs each frame.
// null, numbers and anything else resume next frame; a yielded IEnumerator runs nested; a yielded Coroutine is awaited.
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

    // Waits while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>
    /// Only isDone is kept. Unity's AsyncOperation also has progress, allowSceneActivation and a
    /// completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> all = new List<Coroutine>();
        readonly MonoBehaviour owner;
        readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        bool waitAtEnd;
        double waitTime;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        // Runs the routine up to its first yield at once, as Unity does.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: '" + owner?.name + "' is switched off or gone, so no coroutine runs on it");
                return null;
            }
            var co = new Coroutine(owner, routine);
            all.Add(co);
            co.Advance(false);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in all) if (ReferenceEquals(c.owner, owner) && ReferenceEquals(c.root, routine)) c.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in all) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        internal static void Reset() { foreach (var c in all) c.done = true; all.Clear(); }

        // One pass of the frame: endOfFrame runs only those waiting for WaitForEndOfFrame.
        internal static void RunAll(bool endOfFrame)
        {
            foreach (var c in all.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready(endOfFrame)) c.Advance(endOfFrame);
            }
            all.RemoveAll(c => c.done);
        }

        bool Ready(bool end)
        {
            bool later = Engine.frame > waitFrame;
            switch (wait)
            {
                case WaitForEndOfFrame _: return end && (later || !waitAtEnd);
                case WaitForSeconds w: return !end && later && Engine.time + 1e-5 >= waitTime + w.seconds;
                case AsyncOperation op: return !end && later && op.isDone;
                case Coroutine co: return !end && later && co.done;
                default: return !end && later;
            }
        }

        void Advance(bool end)
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e, owner, "coroutine"); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                wait = top.Current; waitFrame = Engine.frame; waitAtEnd = end; waitTime = Engine.time;
                return;
            }
        }
    }
}
