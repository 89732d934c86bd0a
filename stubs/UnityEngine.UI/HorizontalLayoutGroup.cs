// Stand-in for UnityEngine.UI.HorizontalLayoutGroup: keeps its spacing; no layout runs.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
}
