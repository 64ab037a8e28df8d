// Stand-in for gcloud_voice.GCloudVoice (GCloud Voice plug-in): hands out the one stand-in engine.
namespace gcloud_voice
{
    public class GCloudVoice
    {
        static IGCloudVoice s_engine;

        public static IGCloudVoice GetEngine()
        {
            if (s_engine == null) s_engine = new GCloudVoiceEngine();
            return s_engine;
        }
    }
}
