// Stand-in for LoopScrollRect's LoopVerticalScrollRect (qiankanglai's asset, namespace UnityEngine.UI): keeps its
// content and velocity; no cells are filled and nothing scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public Vector2 velocity { get; set; }
    }
}
