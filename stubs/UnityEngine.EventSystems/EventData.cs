// Stand-in for UnityEngine.EventSystems.PointerEventData: what the host hands to the pointer
// and drag handlers (the pointer position in screen = world coordinates).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
