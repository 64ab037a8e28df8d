/*
 * Relays a player's voice-state message. handle passes it unchanged to sendMsgToAll with true,
 * unlike most relays here, which use sendMsgToAllOkPlayer.
 */
using MSCommon;
using Lidgren.Network;
namespace PSERVER
{
    /// <summary>
    /// 玩家语音状态
    /// </summary>
    class pServerMsgVoiceState : basePServerMsg
    {
        private static pServerMsgVoiceState Instance = null;
        public pServerMsgVoiceState()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_voicestate;
        }

        public static pServerMsgVoiceState getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgVoiceState();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg, true);
        }
    }

}
