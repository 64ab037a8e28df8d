/*
 * Answers client heartbeats. handle reads the player id, resets that player's heartbeat state
 * through resetheart and replies to that player alone.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgHeart : base4v4ServerMsg
    {
        static M4v4ServerMsgHeart g_msglogin;
        public M4v4ServerMsgHeart()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_heart;
		}
		
		public static M4v4ServerMsgHeart getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgHeart();
		    }
            return g_msglogin;
		}

        public override void handle(NetIncomingMessage msg)
        {
            int playid = msg.ReadInt32();
            M4v4ServerRoomPlayer player = M4v4ServerRoomMgr.getMe().getPlayer(playid);
            // Heartbeats carrying an unknown id are dropped without a reply.
            if (player == null) return;
            player.resetheart();
            send(player);
        }
        /// <summary>
        /// The reply carries only the type header, and the method returns true in every case.
        /// </summary>
        public bool send(M4v4ServerRoomPlayer _player)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);

            sendMsg(_player, msg);
            return true;
        }
    }
}
