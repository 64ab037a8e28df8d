// Stand-in for the UnityEngine.Rendering namespace (Unity engine): a plain stand-in; the code names the namespace in a using line and uses nothing from it.
namespace UnityEngine.Rendering
{
    // A namespace with no type is not seen from another assembly; this internal type makes it exist.
    internal static class NamespaceMarker
    {
    }
}
