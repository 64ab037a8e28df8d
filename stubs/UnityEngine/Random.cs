// Stand-in for Unity's UnityEngine.Random (engine not available here).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Draws from System.Random rather than Unity's own generator, so no sequence here matches
        /// Unity's.
        /// </summary>
        static System.Random s_rng = new System.Random();
        static readonly object s_lock = new object();

        // Uniform in [0, 1], both ends included.
        public static float value { get { lock (s_lock) return s_rng.Next(0, 16777217) / 16777216f; } }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            lock (s_lock)
            {
                if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(s_rng.NextDouble() * ((long)maxExclusive - minInclusive)));
                return (int)(minInclusive - (long)(s_rng.NextDouble() * ((long)minInclusive - maxExclusive)));
            }
        }
    }
}
