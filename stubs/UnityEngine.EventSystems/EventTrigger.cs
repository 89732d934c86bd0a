// Stand-in for UnityEngine.EventSystems.EventTrigger: the scene's entries, each an event id with the calls wired to
// it; the pointer entering the object (the host's `pointer enter`) invokes the PointerEnter entries' calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == EventTriggerType.PointerEnter)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }
    }
}
