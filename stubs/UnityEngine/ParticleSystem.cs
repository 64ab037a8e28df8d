// Stand-in for Unity's UnityEngine.ParticleSystem and its modules (engine not available here): emits nothing; keeps play state and settings.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_playing;
        MinMaxGradient m_startColor = new MinMaxGradient(Color.white);
        Vector3 m_shapeBox = Vector3.one;
        MinMaxGradient m_colorOverLifetime = new MinMaxGradient(Color.white);
        /// <summary>
        /// Nothing advances time in this stub; in Unity it grows while the system plays.
        /// </summary>
        public float time { get; set; }
        public Color startColor { get => m_startColor.color; set => m_startColor = new MinMaxGradient(value); }
        public ShapeModule shape => new ShapeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!m_playing) time = 0f;
            m_playing = true;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            m_playing = false;
            if (withChildren) foreach (var c in Children()) c.Stop(false);
        }
        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) yield return c;
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_ps;
            internal ShapeModule(ParticleSystem ps) { m_ps = ps; }
            public Vector3 box { get => m_ps.m_shapeBox; set => m_ps.m_shapeBox = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { m_ps = ps; }
            public MinMaxGradient color { get => m_ps.m_colorOverLifetime; set => m_ps.m_colorOverLifetime = value; }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color { get; set; }
        }
    }
}
