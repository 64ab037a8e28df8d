// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI package): the object a pointer raycast hit.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
