// Stand-in for UnityEngine.UI.Button (Unity UI package): a plain holder of the click event; a click is onClick.Invoke() from tests or the host.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}
