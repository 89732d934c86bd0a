// Stand-in for UnityEngine.UI.ScrollRect: keeps the horizontal scroll position that is set; nothing scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
