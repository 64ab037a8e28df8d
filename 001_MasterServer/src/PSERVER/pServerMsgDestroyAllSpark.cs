/*
 * Relays the destroy-all-spark message unchanged by calling the inherited sendMsgToAllOkPlayer
 * with the message alone. The constructor fixes the message type, and getMe lazily creates one
 * shared instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgDestroyAllSpark : basePServerMsg
    {
        static pServerMsgDestroyAllSpark Instance = null;
        public pServerMsgDestroyAllSpark()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_DestroyAllSpark;
        }

        public static pServerMsgDestroyAllSpark getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgDestroyAllSpark();
            }

            return Instance;
        }


        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg);
        }
    }
}
