// Stand-in for UnityEngine.UI.LayoutGroup (Unity UI package): a plain base of the layout groups; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // UI elements sit on a RectTransform, as in Unity.
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
