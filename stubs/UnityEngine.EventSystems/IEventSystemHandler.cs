// Stand-in for the pointer handler interfaces of UnityEngine.EventSystems (Unity UI package): plain interfaces; nothing sends pointer events but tests and the host.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
