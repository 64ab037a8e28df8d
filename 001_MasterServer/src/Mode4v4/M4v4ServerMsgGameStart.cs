/*
 * Starts the match on request. handle puts M4v4Mgr into play through ServerStartGame, then
 * broadcasts a GameStart message that carries only the type header.
 */
using Lidgren.Network;
namespace Mode4v4
{
    class M4v4ServerMsgGameStart : base4v4ServerMsg
    {
        static M4v4ServerMsgGameStart g_msglogin;
		public M4v4ServerMsgGameStart()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.GameStart;
		}
		
		public static M4v4ServerMsgGameStart getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgGameStart();
		    }
            return g_msglogin;
		}
        //=========================================== 收发处理 ==============================================//
		public override void shutdown()
		{
            g_msglogin = null;
		}
        public void Send()
		{
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            sendMsgToAll(msg,false);
		}
        public override void handle(NetIncomingMessage msg)
		{
            // The server-side start runs before the broadcast, so the game has already started
            // when Send queues the message.
            SingletonCurScene<M4v4Mgr>.getMe().ServerStartGame();
            
            Send();
        }
    }
}
