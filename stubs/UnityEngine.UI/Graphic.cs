// Stand-in for UnityEngine.UI.Graphic (Unity UI package): a plain holder of a UI element's color; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // UI elements sit on a RectTransform, as in Unity.
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        [SerializeField] bool m_RaycastTarget = true;   // as the editor serializes it (a prefab may turn it off)
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
