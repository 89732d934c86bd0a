// Stand-in for UnityEngine.UI.ScrollRect: keeps the horizontal scroll position that is set, and a pointer drag moves
// it: dragging across the ScrollRect's width (its RectTransform's sizeDelta.x, in screen points) scrolls the
// whole range the other way, within 0..1. Nothing scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private float dragX;

        public float horizontalNormalizedPosition { get; set; }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragX = eventData.position.x;
        }

        public void OnDrag(PointerEventData eventData)
        {
            float width = ((RectTransform)transform).sizeDelta.x;
            // Kept within 0..1 here; Unity's default Elastic movement can take the position past
            // 0..1 while dragging.
            horizontalNormalizedPosition = Mathf.Clamp01(horizontalNormalizedPosition - (eventData.position.x - dragX) / width);
            dragX = eventData.position.x;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
