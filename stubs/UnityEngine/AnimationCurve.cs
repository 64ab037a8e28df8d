// Stand-in for Unity's UnityEngine.AnimationCurve (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a sorted copy of the keys and evaluates them by cubic Hermite; it has no wrap modes,
    /// so outside the keys the value is always held at the end key, as with Unity's default
    /// clamping.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_keys;

        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_keys.Clone();
            set { m_keys = value != null ? (Keyframe[])value.Clone() : new Keyframe[0]; Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time)); }
        }

        // Hermite between the keys, as Unity does, with their tangents; held flat outside the first and last key.
        public float Evaluate(float time)
        {
            int n = m_keys.Length;
            if (n == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            if (time >= m_keys[n - 1].time) return m_keys[n - 1].value;
            int i = 0;
            while (time > m_keys[i + 1].time) i++;
            Keyframe a = m_keys[i], b = m_keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
    }
}
