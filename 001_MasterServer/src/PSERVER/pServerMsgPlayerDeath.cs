/*
 * Relays the player-death message unchanged to everyone through the inherited sendMsgToAll, called
 * with the message alone. getMe creates one shared instance on first use.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgPlayerDeath : basePServerMsg
    {
        static pServerMsgPlayerDeath Instance = null;
        public pServerMsgPlayerDeath()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerDeath;
        }

        public static pServerMsgPlayerDeath getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgPlayerDeath();
            }

            return Instance;
        }


        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg);
        }

    }
}
