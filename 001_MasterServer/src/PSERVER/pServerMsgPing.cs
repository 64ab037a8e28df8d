/*
 * Answers a ping with a message that holds only the type, sent back to the player id read from the
 * request.
 */
using Lidgren.Network;
using MSCommon;


namespace PSERVER
{
    class pServerMsgPing : basePServerMsg
    {
        static pServerMsgPing g_msglogin = null;

        public pServerMsgPing()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.ping_PServer;
        }

        public static pServerMsgPing getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPing();
            }

            return g_msglogin;
        }

         

        override public void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.Write((short)m_e_type);

            int _playid = msg.ReadInt32();
           
            // Unlike pServerMsgHeart, this does no room lookup. The reply goes out by id through
            // the inherited sendMsg overload that takes an int.
            sendMsg(_playid,_sendMessage);
        }
         

    }
}
