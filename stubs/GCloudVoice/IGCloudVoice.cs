// Stand-in for gcloud_voice.IGCloudVoice (GCloud Voice plug-in): the engine's interface, with its completion codes and callbacks.
namespace gcloud_voice
{
    public interface IGCloudVoice
    {
        /// <summary>
        /// Only the two success codes are declared here, while the plug-in's enum also holds its
        /// failure codes, such as a join that times out.
        /// </summary>
        public enum GCloudVoiceCompleteCode { GV_ON_JOINROOM_SUCC = 1, GV_ON_QUITROOM_SUCC = 6 }

        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void MemberVoiceHandler(int[] members, int length);

        event JoinRoomCompleteHandler OnJoinRoomComplete;
        event QuitRoomCompleteHandler OnQuitRoomComplete;
        event MemberVoiceHandler OnMemberVoice;

        void SetAppInfo(string appID, string appKey, string openID);
        void Init();
        void SetMode(GCloudVoiceMode mode);
        void Poll();
        void Pause();
        void Resume();
        int JoinTeamRoom(string roomName, int msTimeout);
        int QuitRoom(string roomName, int msTimeout);
        int OpenMic();
        int CloseMic();
        int OpenSpeaker();
        int CloseSpeaker();
    }
}
