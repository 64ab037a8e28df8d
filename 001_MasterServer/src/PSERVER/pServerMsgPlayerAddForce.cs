/*
 * Relays a player's added force. handle copies the incoming message into a new outgoing message,
 * then reads the sender's player id from the incoming one. It passes both to the inherited
 * sendMsgToAllOkPlayerOnlySelf with the flag true.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgPlayerAddForce : basePServerMsg
    {
        static pServerMsgPlayerAddForce g_msglogin = null;
        public pServerMsgPlayerAddForce()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerAddForce;
        }

        public static pServerMsgPlayerAddForce getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerAddForce();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.WriteEx(msg);


            int _playid =  msg.ReadInt32();

            sendMsgToAllOkPlayerOnlySelf(_sendMessage,_playid,true);
        }

    }
}
