// Stand-in for UnityEngine.UI.Slider: keeps its value within the default range 0..1; nothing is drawn.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
