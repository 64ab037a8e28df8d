// Stand-in for UnityEngine.UI.ScrollRect (Unity UI package): a plain holder of the scrolled content and its settings; nothing scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // UI elements sit on a RectTransform, as in Unity.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic }

        public RectTransform content;

        public bool inertia { get; set; } = true;

        public MovementType movementType { get; set; } = MovementType.Elastic;

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (content != null) content.anchoredPosition = position;
        }
    }
}
