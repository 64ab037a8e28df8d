/*
 * Relays a chat message from one client to every connected client, using one handler instance that
 * getMe creates on first use and shutdown drops.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgChat : base4v4ServerMsg
    {
        static M4v4ServerMsgChat g_msglogin;
        public M4v4ServerMsgChat()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_playTalk;
		}
		
		public static M4v4ServerMsgChat getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgChat();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}
        //=========================================== 收发处理 ==============================================//

        public override void handle(NetIncomingMessage msg)
        {
            // The incoming message is forwarded as received, and nothing is parsed or checked
            // here.
            sendMsgToAll(msg, false);
        }
    }
}
