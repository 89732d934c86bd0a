// Stand-in for UnityEngine.Events.UnityEvent<T0>: as UnityEvent, with one argument (Toggle.onValueChanged).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unlike Unity's, this has no RemoveListener or RemoveAllListeners, so added listeners stay.
    /// </summary>
    [Serializable]
    public abstract class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        private readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            PersistentCall.InvokeAll(persistentCalls, new object[] { arg0 });
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call?.Invoke(arg0);
            }
        }

        internal void AddPersistentCall(PersistentCall call)
        {
            persistentCalls.Add(call);
        }
    }
}
