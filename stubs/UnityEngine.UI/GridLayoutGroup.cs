// Stand-in for UnityEngine.UI.GridLayoutGroup: keeps cell size, spacing and column count; no layout runs.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; }

        public int constraintCount { get; set; } = 2;
    }
}
