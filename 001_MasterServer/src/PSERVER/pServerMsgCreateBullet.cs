/*
 * Relays bullet creation to the room by passing the incoming message alone to the inherited
 * sendMsgToAllOkPlayer. getMe lazily builds one shared instance, whose constructor fixes the
 * message type.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgCreateBullet : basePServerMsg
    {
        static pServerMsgCreateBullet Instance = null;

        public pServerMsgCreateBullet()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateBullet;
        }

        public static pServerMsgCreateBullet getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgCreateBullet();
            }

            return Instance;
        }


        override public void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg);
        }
    }
}
