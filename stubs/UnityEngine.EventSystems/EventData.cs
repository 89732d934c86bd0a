// Stand-in for UnityEngine.EventSystems.PointerEventData: what the host hands to the pointer
// and drag handlers (the pointer position in screen = world coordinates), and its base BaseEventData, the
// argument of EventTrigger's calls.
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
