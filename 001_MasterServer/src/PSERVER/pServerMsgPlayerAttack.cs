/*
 * Relays player attacks unchanged to the room through the inherited sendMsgToAllOkPlayer, passing
 * true as its flag. getMe lazily creates one shared instance, and its constructor fixes the type.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgPlayerAttack : basePServerMsg
    {
        static pServerMsgPlayerAttack g_msglogin = null;
        public pServerMsgPlayerAttack()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerAttack;
        }

        public static pServerMsgPlayerAttack getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgPlayerAttack();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }

    }
}
