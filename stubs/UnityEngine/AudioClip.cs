// Stand-in for Unity's UnityEngine.AudioClip (engine not available here): a silent placeholder.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
