/*
 * Relays the game-over message unchanged to everyone through the inherited sendMsgToAll. Before
 * that, it increases ServerMgr's m_runcount by one for each such message it receives.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgGameOver : basePServerMsg
    {
        static pServerMsgGameOver Instance;
        public pServerMsgGameOver()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_gameover;
        }


        public static pServerMsgGameOver getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgGameOver();
            }

            return Instance;
        }

     
        override public void handle(NetIncomingMessage msg)
        {
            ServerMgr.getMe().m_runcount++;

           
            sendMsgToAll(msg);
        }
    }
}
