// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData: what the host hands to the pointer
// and drag handlers (the pointer position in screen = world coordinates).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }
}
