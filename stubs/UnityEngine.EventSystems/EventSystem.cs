// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI package): a plain stand-in; there is no pointer device, so no pointer is ever over the UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // As in Unity: the last enabled EventSystem, null when there is none.
        public static EventSystem current { get; set; }

        protected void OnEnable() { current = this; }

        protected void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() { return false; }
    }
}
