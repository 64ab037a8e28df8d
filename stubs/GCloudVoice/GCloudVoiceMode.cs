// Stand-in for gcloud_voice.GCloudVoiceMode (GCloud Voice plug-in): a plain enum.
namespace gcloud_voice
{
    public enum GCloudVoiceMode { RealTime = 0 }
}
