// Stand-in for Unity's UnityEngine.ParticleSystem and its modules (engine not available here): emits nothing; keeps play state and settings.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_playing, m_paused;
        MinMaxGradient m_startColor = new MinMaxGradient(Color.white);
        Vector3 m_shapeBox = Vector3.one;
        float m_shapeRadius = 1f, m_shapeAngle = 25f;
        bool m_shapeEnabled = true, m_colorEnabled;
        MinMaxGradient m_colorOverLifetime = new MinMaxGradient(Color.white);
        float m_duration = 5f;
        bool m_loop = true;

        public bool isPlaying => m_playing && !m_paused;
        public bool isPaused => m_paused;
        public bool isStopped => !m_playing;
        public float time { get; set; }
        public Color startColor { get => m_startColor.color; set => m_startColor = new MinMaxGradient(value); }
        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!m_playing) time = 0f;
            m_playing = true; m_paused = false;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            m_playing = false; m_paused = false;
            if (withChildren) foreach (var c in Children()) c.Stop(false);
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren)
        {
            if (m_playing) m_paused = true;
            if (withChildren) foreach (var c in Children()) c.Pause(false);
        }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) yield return c;
        }

        public struct MainModule
        {
            readonly ParticleSystem m_ps;
            internal MainModule(ParticleSystem ps) { m_ps = ps; }
            public MinMaxGradient startColor { get => m_ps.m_startColor; set => m_ps.m_startColor = value; }
            public float duration { get => m_ps.m_duration; set => m_ps.m_duration = value; }
            public bool loop { get => m_ps.m_loop; set => m_ps.m_loop = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_ps;
            internal ShapeModule(ParticleSystem ps) { m_ps = ps; }
            public bool enabled { get => m_ps.m_shapeEnabled; set => m_ps.m_shapeEnabled = value; }
            public Vector3 box { get => m_ps.m_shapeBox; set => m_ps.m_shapeBox = value; }
            public float radius { get => m_ps.m_shapeRadius; set => m_ps.m_shapeRadius = value; }
            public float angle { get => m_ps.m_shapeAngle; set => m_ps.m_shapeAngle = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { m_ps = ps; }
            public bool enabled { get => m_ps.m_colorEnabled; set => m_ps.m_colorEnabled = value; }
            public MinMaxGradient color { get => m_ps.m_colorOverLifetime; set => m_ps.m_colorOverLifetime = value; }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; colorMin = color; colorMax = color; }
            public MinMaxGradient(Color min, Color max) { color = max; colorMin = min; colorMax = max; }
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
