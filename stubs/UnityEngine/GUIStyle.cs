// Stand-in for Unity's UnityEngine.GUIStyle (engine not available here).
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyle
    {
        public GUIStyle() { }
        public int fontSize { get; set; }
    }
}
