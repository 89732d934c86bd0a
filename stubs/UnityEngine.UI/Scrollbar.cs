// Stand-in for UnityEngine.UI.Scrollbar: keeps its value within 0..1; nothing is drawn.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
