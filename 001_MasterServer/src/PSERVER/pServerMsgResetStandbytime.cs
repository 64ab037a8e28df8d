/*
 * handle reads a player id and resets that room player's move timer through resetmovetime. Ids
 * with no room player are ignored. SendTip sends a message carrying only the type to one player
 * id.
 */
using Lidgren.Network;
using MSCommon;

namespace PSERVER
{
    class pServerMsgResetStandbytime : basePServerMsg
    {
        private static pServerMsgResetStandbytime Instance = null;

        public pServerMsgResetStandbytime()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ResetStandbytime;
        }

        public static pServerMsgResetStandbytime getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgResetStandbytime();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            int playerid = msg.ReadInt32();
            pServerRoomPlayer _player = pServerRoomMgr.getMe().getPlayer(playerid);
            if (_player != null)
            {
                _player.resetmovetime();
            }
        }
        public void SendTip(int playerid)
        {
            // The tip carries no payload, so the type short is the whole message.
            NetOutgoingMessage outMsg = createOutMessage();
            outMsg.Write((short)m_e_type);
            sendMsg(playerid, outMsg);
        }
    }

}
