/*
 * Relays fly-sword sync updates. The incoming message is copied into a new outgoing message before
 * the sender's player id is read from it. The copy and the id then go to the inherited
 * sendMsgToAllOkPlayerOnlySelf with the flag true.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgFlySwordSync : basePServerMsg
    {
        static pServerMsgFlySwordSync g_msglogin = null;
        public pServerMsgFlySwordSync()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlySwordSync;
        }

        public static pServerMsgFlySwordSync getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgFlySwordSync();
            }
            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.WriteEx(msg);


            int _playid = msg.ReadInt32();

            sendMsgToAllOkPlayerOnlySelf(_sendMessage, _playid, true);
        }
    }
}
