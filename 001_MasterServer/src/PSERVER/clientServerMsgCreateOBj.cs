/*
 * Relays a client's object-creation message to the room without changing it. handle passes the
 * incoming message to the inherited sendMsgToAllOkPlayer with the flag set to true, and getMe
 * lazily creates the one shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    //构建 物品 子弹 飞机 
    class clientServerMsgCreateOBj : basePServerMsg
    {
        static clientServerMsgCreateOBj g_msglogin = null;
        public clientServerMsgCreateOBj()   
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_createobj;
        }

        public static clientServerMsgCreateOBj getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new clientServerMsgCreateOBj();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
