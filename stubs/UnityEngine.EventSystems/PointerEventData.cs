// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI package): a plain holder of a pointer event's data.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
    }
}
