// Stand-in for the GCloud Voice plug-in's engine: records each call in Calls and returns the success code; joining or quitting a room completes at the next Poll; there is no voice, so OnMemberVoice is never raised.
using System.Collections.Generic;

namespace gcloud_voice
{
    public class GCloudVoiceEngine : IGCloudVoice
    {
        const int GCLOUD_VOICE_SUCC = 0;

        public event IGCloudVoice.JoinRoomCompleteHandler OnJoinRoomComplete;
        public event IGCloudVoice.QuitRoomCompleteHandler OnQuitRoomComplete;
        public event IGCloudVoice.MemberVoiceHandler OnMemberVoice;

        public readonly List<string> Calls = new List<string>();

        readonly List<string> m_joined = new List<string>();
        readonly List<string> m_quitted = new List<string>();

        int Record(string call) { Calls.Add(call); return GCLOUD_VOICE_SUCC; }

        public void SetAppInfo(string appID, string appKey, string openID) { Record("SetAppInfo(" + appID + "," + openID + ")"); }
        public void Init() { Record("Init()"); }
        public void SetMode(GCloudVoiceMode mode) { Record("SetMode(" + mode + ")"); }
        public void Pause() { Record("Pause()"); }
        public void Resume() { Record("Resume()"); }
        public int OpenMic() { return Record("OpenMic()"); }
        public int CloseMic() { return Record("CloseMic()"); }
        public int OpenSpeaker() { return Record("OpenSpeaker()"); }
        public int CloseSpeaker() { return Record("CloseSpeaker()"); }

        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            m_joined.Add(roomName);
            return Record("JoinTeamRoom(" + roomName + "," + msTimeout + ")");
        }

        public int QuitRoom(string roomName, int msTimeout)
        {
            m_quitted.Add(roomName);
            return Record("QuitRoom(" + roomName + "," + msTimeout + ")");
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
