// Stand-in for UnityEngine.Events.UnityEvent: runtime listeners only (scene-wired calls come from the host),
// invoked in the order added; a listener added or removed during Invoke takes effect from the next Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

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
            foreach (UnityAction call in listeners.ToArray())
            {
                call?.Invoke();
            }
        }
    }
}
