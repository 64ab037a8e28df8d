// Stand-in for UnityEngine.UI.Selectable (Unity UI package): a plain holder of the interactable flag and the target image.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // UI elements sit on a RectTransform, as in Unity.
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        Image m_Image;

        public bool interactable { get; set; } = true;

        // As when Unity adds a Selectable: the Image on the same object, unless another was set (a prefab's target graphic
        // set in the editor: the first Image under it).
        public Image image
        {
            get { if (m_Image == null) m_Image = GetComponent<Image>() ?? gameObject.GetComponentInChildren<Image>(true); return m_Image; }
            set { m_Image = value; }
        }
    }
}
