// Stand-in for UnityEngine.UI.LayoutGroup: the padding (a class, mutated in place) of the layout groups; no layout runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }
}
