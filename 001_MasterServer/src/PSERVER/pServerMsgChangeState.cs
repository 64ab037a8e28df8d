/*
 * Relays a player's state change. handle copies the incoming message into a new outgoing one, then
 * reads the sender's player id from the incoming message. It passes the copy and that id to the
 * inherited sendMsgToAllOkPlayerOnlySelf with the flag true.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;
using UnityEngine;

namespace PSERVER
{
    class pServerMsgChangeState : basePServerMsg
    {
        static pServerMsgChangeState g_msglogin = null;
        public pServerMsgChangeState()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ChangeState;


            
        }

        public static pServerMsgChangeState getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgChangeState();
            }

            return g_msglogin;
        }



        override public void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage _sendMessage = createOutMessage();

            _sendMessage.WriteEx(msg);


            int _playid = msg.ReadInt32();

            sendMsgToAllOkPlayerOnlySelf(_sendMessage, _playid,true);
        }

    }
}
