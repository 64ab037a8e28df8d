/*
 * Tells a client whether its player id is the local player's own id, as returned by
 * PlayerMgr.getMySelfPlayId. handle reads the id and passes it to SendIsServerMsgToClient.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgIsServer : basePServerMsg
    {
        static pServerMsgIsServer g_msglogin;

        public pServerMsgIsServer()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_IsServer;
        }

        public static pServerMsgIsServer getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgIsServer();
            }

            return g_msglogin;
        }

        
        public void SendIsServerMsgToClient(int playID)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.Write((short)m_e_type);
            // The bool is true only when the id equals getMySelfPlayId. For example, if that value
            // is 5, a request from id 5 gets true and a request from id 8 gets false.
            _sendMessage.Write(playID == PlayerMgr.getMySelfPlayId() );


            pServerRoomPlayer _player = pServerRoomMgr.getMe().m_roomplayerMap.getDataByKey(playID);
            sendMsg(_player, _sendMessage);

        }


        override public void handle(NetIncomingMessage msg)
        {
            int _playid = msg.ReadInt32();

            SendIsServerMsgToClient(_playid);
        }


    }
}
