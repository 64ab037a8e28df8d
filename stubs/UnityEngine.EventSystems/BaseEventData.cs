// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI package): a plain base of the event data; it holds the event system that sent it.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }

        public EventSystem eventSystem { get; }
    }
}
