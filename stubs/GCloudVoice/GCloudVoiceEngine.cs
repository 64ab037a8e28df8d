// Stand-in for the GCloud Voice plug-in's engine: returns the success code; joining or quitting a room completes at the next Poll; there is no voice, so OnMemberVoice is never raised.
using System.Collections.Generic;

namespace gcloud_voice
{
    public class GCloudVoiceEngine : IGCloudVoice
    {
        const int GCLOUD_VOICE_SUCC = 0;

        public event IGCloudVoice.JoinRoomCompleteHandler OnJoinRoomComplete;
        public event IGCloudVoice.QuitRoomCompleteHandler OnQuitRoomComplete;
        public event IGCloudVoice.MemberVoiceHandler OnMemberVoice;

        readonly List<string> m_joined = new List<string>();
        readonly List<string> m_quitted = new List<string>();

        public void SetAppInfo(string appID, string appKey, string openID) { }
        public void Init() { }
        public void SetMode(GCloudVoiceMode mode) { }
        public void Pause() { }
        public void Resume() { }
        public int OpenMic() { return GCLOUD_VOICE_SUCC; }
        public int CloseMic() { return GCLOUD_VOICE_SUCC; }
        public int OpenSpeaker() { return GCLOUD_VOICE_SUCC; }
        public int CloseSpeaker() { return GCLOUD_VOICE_SUCC; }

        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            m_joined.Add(roomName);
            return GCLOUD_VOICE_SUCC;
        }

        public int QuitRoom(string roomName, int msTimeout)
        {
            m_quitted.Add(roomName);
            return GCLOUD_VOICE_SUCC;
        }

        // As the plug-in does, completions are delivered from Poll; the member id is 0, the only member.
        public void Poll()
        {
            string[] joined = m_joined.ToArray(), quitted = m_quitted.ToArray();
            m_joined.Clear();
            m_quitted.Clear();
            foreach (string room in joined)
                if (OnJoinRoomComplete != null) OnJoinRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, room, 0);
            foreach (string room in quitted)
                if (OnQuitRoomComplete != null) OnQuitRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, room, 0);
        }
    }
}
