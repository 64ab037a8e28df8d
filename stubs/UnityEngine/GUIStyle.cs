// Stand-in for Unity's UnityEngine.GUIStyle (engine not available here).
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
        public int fontSize { get; set; }
    }
}
