// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the plain listener delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
