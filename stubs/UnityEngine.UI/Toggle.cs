// Stand-in for UnityEngine.UI.Toggle: setting isOn to a new value invokes onValueChanged; turning on a toggle of a
// group first turns the group's other toggles off. Turning off is always allowed (as with allowSwitchOff).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on;

        public ToggleGroup group { get; set; }

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (on && group != null)
                {
                    group.TurnOffOthers(this);
                }
                onValueChanged.Invoke(on);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable())
            {
                isOn = !isOn;
            }
        }
    }
}
