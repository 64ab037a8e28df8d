/*
 * Relays a snake-target message. handle reads none of its fields and passes the incoming message
 * unchanged to sendMsgToAllOkPlayer with true.
 */
using MSCommon;
using Lidgren.Network;

namespace PSERVER
{
    /// <summary>
    /// 请求放解除蛇的控制
    /// </summary>
    class pServerMsgSnakeTarget : basePServerMsg
    {
        private static pServerMsgSnakeTarget Instance = null;

        public pServerMsgSnakeTarget()
        {
            m_e_type = MSCommon.DaluandouServerMessageType.client_logic_SetSnakeTarget;
        }

        public static pServerMsgSnakeTarget getMe()
        {
            if (Instance == null)
            {
                Instance = new pServerMsgSnakeTarget();
            }
            return Instance;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAllOkPlayer(msg, true);
        }
    }
}
