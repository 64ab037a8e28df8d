// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI package): one hit of a pointer raycast (the code only counts them).
namespace UnityEngine.EventSystems
{
    public struct RaycastResult { }
}
