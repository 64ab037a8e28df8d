// Stand-in for Unity's UnityEngine.AudioSource (engine not available here): silent; keeps its settings and play state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_playing;
        float m_startTime;
        int m_startFrame;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        // Playing from Play() until Stop(), or until the clip's length has passed (the frame it began counts).
        public bool isPlaying
        {
            get
            {
                if (!m_playing || clip == null) return m_playing = false;
                if (loop || Time.frameCount == m_startFrame || Time.time - m_startTime < clip.length) return true;
                m_playing = false;
                return false;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            m_playing = true; m_startTime = Time.time; m_startFrame = Time.frameCount;
        }
        public void Stop() => m_playing = false;
    }
}
