// Stand-in for Unity's UnityEngine.GUILayout and GUILayoutOption (engine not available here): immediate-mode GUI draws nothing.
namespace UnityEngine
{
    public class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
    }

    public sealed class GUILayoutOption
    {
    }
}
