// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI package): a plain base of the event data.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
}
