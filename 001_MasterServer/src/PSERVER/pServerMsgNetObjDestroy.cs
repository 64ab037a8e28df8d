/*
 * Relays a network-object destruction message unchanged to the room. It uses the inherited
 * sendMsgToAllOkPlayer with the flag true and keeps one shared instance, created lazily by getMe.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;


namespace PSERVER
{
    //netobjdestroy
    class pServerMsgNetObjDestroy : basePServerMsg
    {
        static pServerMsgNetObjDestroy g_msglogin = null;
        public pServerMsgNetObjDestroy()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjDestroy;
        }

        public static pServerMsgNetObjDestroy getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgNetObjDestroy();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
            
                sendMsgToAllOkPlayer(msg, true);
            
        }

    }
}
