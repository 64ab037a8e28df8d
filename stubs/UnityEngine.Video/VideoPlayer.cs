// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine, video module): a plain state holder; the clip is blank, so a started playback has ended once the frame that started it is over.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        bool m_playing;
        int m_playFrame;

        public bool isPlaying { get { return m_playing && Time.frameCount == m_playFrame; } }

        public long frame { get; set; }

        public void Play() { m_playing = true; m_playFrame = Time.frameCount; }

        public void Stop() { m_playing = false; frame = 0; }

        public void Prepare() { }
    }
}
