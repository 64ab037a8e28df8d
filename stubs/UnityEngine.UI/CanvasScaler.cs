// Stand-in for UnityEngine.UI.CanvasScaler (Unity UI package): a plain holder of its settings; nothing is scaled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
