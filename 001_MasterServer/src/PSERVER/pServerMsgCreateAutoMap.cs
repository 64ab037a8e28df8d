/*
 * Broadcasts the map generation seed to the room. pServerMsgGetMapInfo calls SendMsgToClient
 * before it answers each map-info request.
 */
using Lidgren.Network;
using MSCommon;
using PCommon;

namespace PSERVER
{
    class pServerMsgCreateAutoMap : basePServerMsg
    {
        static pServerMsgCreateAutoMap g_msglogin = null;

        public pServerMsgCreateAutoMap()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_createAutoMap;
        }

        public static pServerMsgCreateAutoMap getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgCreateAutoMap();
            }

            return g_msglogin;
        }

        override public void handle(NetIncomingMessage msg)
        {
        }


        /// <summary>
        /// Nothing is sent unless CommonConstants.isServer is true, and nothing is sent when
        /// createOutMessage returns null. The message is the type as a short followed by
        /// MapGenerator.seed, sent with the flags false and true.
        /// </summary>
        public void SendMsgToClient()
        {
            if (CommonConstants.isServer == false)
            {
                return;
            }

            NetOutgoingMessage _sendMessage = createOutMessage();
            if (_sendMessage == null)
            {
                return;
            }

            _sendMessage.Write((short)m_e_type);

            _sendMessage.Write(MapGenerator.seed);

            sendMsgToAllOkPlayer(_sendMessage, false, true);
        }
    }
}
