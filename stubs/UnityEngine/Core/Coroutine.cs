// Stand-in for UnityEngine.Coroutine: the handle of a routine run by the engine stand-in. StartCoroutine steps the
// routine at once up to its first wait; a yielded IEnumerator is stepped at once as a nested routine (so a lazy
// iterator runs its body, and the caller can read its Current afterwards); null, 0 and unknown values wait a frame;
// WaitForSeconds waits scaled time, WaitForEndOfFrame the end of the frame, a Coroutine its end, an AsyncOperation
// isDone. A routine stops when its behaviour's object is destroyed or deactivated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        internal object wait;
        internal int readyFrame;
        internal double readyTime;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }

        internal void Stop()
        {
            if (done)
            {
                return;
            }
            done = true;
            wait = null;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done)
            {
                return false;
            }
            if (atEndOfFrame)
            {
                return endOfFrame && Time.frameCount >= readyFrame;
            }
            if (endOfFrame || Time.frameCount < readyFrame)
            {
                return false;
            }
            switch (wait)
            {
                case WaitForSeconds _:
                    return Time.scaled + Time.Epsilon >= readyTime;
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        // Runs the routine until it waits or ends.
        internal void Resume()
        {
            wait = null;
            atEndOfFrame = false;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineCore.ReportException(e);
                    Finish();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                object value = top.Current;
                if (value is IEnumerator nested && !ReferenceEquals(nested, top))
                {
                    stack.Push(nested);
                    continue;
                }
                if (value is Coroutine other)
                {
                    if (other.done)
                    {
                        continue;
                    }
                    other.waiters.Add(this);
                }
                wait = value;
                readyFrame = Time.frameCount + 1;
                if (value is WaitForSeconds seconds)
                {
                    readyTime = Time.scaled + seconds.seconds;
                }
                else if (value is WaitForEndOfFrame)
                {
                    atEndOfFrame = true;
                    readyFrame = EngineCore.BeforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                }
                return;
            }
        }

        private void Finish()
        {
            done = true;
            wait = null;
            Coroutine[] waiting = waiters.ToArray();
            waiters.Clear();
            foreach (Coroutine waiter in waiting)
            {
                if (!waiter.done && ReferenceEquals(waiter.wait, this) && Coroutines.OwnerAlive(waiter))
                {
                    waiter.Resume();
                }
            }
        }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            // A null routine is logged as an error and gives null in this stub, unlike Unity,
            // which throws a NullReferenceException.
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (Object.IsNull(owner) || ReferenceEquals(owner.m_gameObject, null) || !owner.m_gameObject.activeInHierarchy)
            {
                string objectName = ReferenceEquals(owner.m_gameObject, null) ? "" : owner.m_gameObject.name;
                Debug.LogError("Coroutine couldn't be started because the game object '" + objectName + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            running.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal static bool OwnerAlive(Coroutine c)
        {
            return !c.owner.destroyed && c.owner.m_gameObject.activeInHierarchy;
        }

        internal static void StopWhere(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
            {
                if (!c.done && match(c))
                {
                    c.Stop();
                }
            }
        }

        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (!OwnerAlive(c))
                {
                    c.Stop();
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Resume();
                }
            }
            running.RemoveAll(c => c.done);
        }
    }
}
