/*
 * Answers heartbeats. Each one resets the sender's m_heartTime to 0 and sends back a message that
 * holds only the type.
 */
using Lidgren.Network;
using MSCommon;


namespace PSERVER
{
    class pServerMsgHeart : basePServerMsg
    {
        static pServerMsgHeart g_msglogin = null;
        public pServerMsgHeart()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_heartJump;
        }

        public static pServerMsgHeart getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgHeart();
            }

            return g_msglogin;
        }


         

        override public void handle(NetIncomingMessage msg)
        {
            sendToPClient(msg);
        }
         
        //客户端发送 消息 不会限制全志人数
        public void sendToPClient(NetIncomingMessage msg)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.Write((short)m_e_type);

            // The player id is the first value read. An id that is not in the room gets no reply
            // and resets nothing, although the outgoing message is still created.
            int _playid = msg.ReadInt32();

            pServerRoomPlayer _play = pServerRoomMgr.getMe().getPlayer(_playid);

            if (_play != null)
            {
                _play.m_heartTime = 0;
                sendMsg(_play, _sendMessage);
            }

        }
         
    }
}
