// Stand-in for UnityEngine.Renderer: keeps enabled, sorting and material; nothing is drawn. Its bounds are the
// world box of what it shows (a point at the object's position when it shows nothing measurable).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public Material material { get; set; }

        public Bounds bounds
        {
            get { return WorldBounds(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }
    }
}
