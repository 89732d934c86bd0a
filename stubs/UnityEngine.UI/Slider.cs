// Stand-in for UnityEngine.UI.Slider: keeps its value within the default range 0..1 and, as the slider moves (a new
// value is set), invokes onValueChanged with it; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return current; }
            set
            {
                // The range is fixed at 0..1 here; Unity clamps to minValue..maxValue.
                float next = Mathf.Clamp(value, 0f, 1f);
                if (current == next)
                {
                    return;
                }
                current = next;
                onValueChanged.Invoke(current);
            }
        }
    }
}
