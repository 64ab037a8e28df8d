/*
 * Relays player health messages unchanged to the room by calling the inherited
 * sendMsgToAllOkPlayer with the message alone. getMe lazily creates one shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgPlayerHp : basePServerMsg
    {
        static pServerMsgPlayerHp Instance = null;
        public pServerMsgPlayerHp()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_PlayerHP;
        }

        public static pServerMsgPlayerHp getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgPlayerHp();
            }

            return Instance;
        }

        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg);
        }
    }
}
