/*
 * Relays player attack messages from one client to all clients unchanged. getMe returns one shared
 * instance until shutdown clears it.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgPlayerAttack : base4v4ServerMsg
    {
        static M4v4ServerMsgPlayerAttack g_msglogin;
		public M4v4ServerMsgPlayerAttack()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.PlayerAttack;
		}
		
		public static M4v4ServerMsgPlayerAttack getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgPlayerAttack();
		    }
            return g_msglogin;
		}
        public override void shutdown()
        {
            g_msglogin = null;
        }
		//=========================================== 收发处理 ==============================================//


        public override void handle(NetIncomingMessage msg)
		{
            // The server parses and checks no attack data here, and the payload goes out as
            // received.
            sendMsgToAll(msg, true);
        }
    }

}
