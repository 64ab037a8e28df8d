/*
 * Relays a player's position and rotation update. handle fills an outgoing message from the
 * incoming one with WriteEx and then reads the leading player id. It passes the copy and that id
 * to sendMsgToAllOkPlayerOnlySelf.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    class pServerMsgPlayerPosRotition : basePServerMsg
    {
        private static pServerMsgPlayerPosRotition g_msglogin = null;
        public pServerMsgPlayerPosRotition()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_PlayerPosRotition;
        }
        public static pServerMsgPlayerPosRotition getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerPosRotition();
            }
            return g_msglogin;
        }
        public override void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage SendMsg = createOutMessage();
            SendMsg.WriteEx(msg);
            int playerid = msg.ReadInt32();//开始玩家的唯一id
            sendMsgToAllOkPlayerOnlySelf(SendMsg, playerid, true);
        }               

    }

   
  
}
