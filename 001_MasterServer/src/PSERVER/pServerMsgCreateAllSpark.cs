/*
 * Relays the create-all-spark message unchanged by calling the inherited sendMsgToAllOkPlayer with
 * the message alone. The constructor fixes the message type, and getMe lazily creates one shared
 * instance.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    class pServerMsgCreateAllSpark : basePServerMsg
    {
        static pServerMsgCreateAllSpark Instance = null;
        
        public pServerMsgCreateAllSpark()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateAllSpark;
        }

        public static pServerMsgCreateAllSpark getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgCreateAllSpark();
            }

            return Instance;
        }


        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg);
        }
    }
}
