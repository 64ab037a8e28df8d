// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI package): a plain base of the UI components.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
