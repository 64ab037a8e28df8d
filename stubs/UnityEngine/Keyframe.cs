// Stand-in for Unity's UnityEngine.Keyframe (engine not available here).
namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this() { this.time = time; this.value = value; }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }
}
