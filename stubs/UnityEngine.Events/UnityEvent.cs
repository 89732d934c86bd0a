// Stand-in for UnityEngine.Events.UnityEvent: the calls wired in the scene (the Inspector's list, added by the host),
// then the runtime listeners in the order added; RemoveAllListeners leaves the wired calls. A listener added or
// removed during Invoke takes effect from the next Invoke. Instantiate copies the wired calls, re-pointed.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        private readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            PersistentCall.InvokeAll(persistentCalls, null);
            foreach (UnityAction call in listeners.ToArray())
            {
                call?.Invoke();
            }
        }

        internal void AddPersistentCall(PersistentCall call)
        {
            persistentCalls.Add(call);
        }
    }

    // A call wired in the scene: a method of an object (a GameObject or component) with its fixed argument, or,
    // for UnityEvent<T0> without one, the event's own argument.
    internal sealed class PersistentCall
    {
        internal Object target;
        internal MethodInfo method;
        internal object[] arguments;

        internal static void InvokeAll(List<PersistentCall> calls, object[] eventArguments)
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                try
                {
                    call.method.Invoke(call.target, call.arguments ?? eventArguments);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
