/*
 * Sends a player their current gold value, taken from the server-side room record, and sends it to
 * that player only.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgPlayerCurGoldUpdate : base4v4ServerMsg
    {
        static M4v4ServerMsgPlayerCurGoldUpdate Instance;
		public M4v4ServerMsgPlayerCurGoldUpdate()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.PlayerCurGoldUpdate;
		}
		
		public static M4v4ServerMsgPlayerCurGoldUpdate getMe()
		{
            if (Instance == null)
		    {
                Instance = new M4v4ServerMsgPlayerCurGoldUpdate();
		    }
            return Instance;
		}
        
		public override void shutdown()
		{
            Instance=null;
		}
        public void SendCurGoldUpdate(int playerid)
        {
            M4v4ServerRoomPlayer m_Player = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            // An unknown player id causes nothing to be sent.
            if (m_Player == null) return;
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            // The value sent is m_GetGoldnum, the same field that the game-over MVP formula and
            // results table use.
            msg.Write(m_Player.m_GetGoldnum);
            sendMsg(playerid, msg);
        }
    }

}
