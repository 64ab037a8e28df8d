/*
 * Declares the handler for the group message type. It holds one lazily created shared instance and
 * adds no handling beyond what it inherits from basePServerMsg.
 */
using Lidgren.Network;
using MSCommon;

namespace PSERVER
{
    class pServerMsgGrounp : basePServerMsg
    {
        static pServerMsgGrounp g_msglogin = null;

        public pServerMsgGrounp()
        {
            // 服务器返回
            m_e_type = MSCommon.DaluandouServerMessageType.group;
        }

        public static pServerMsgGrounp getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new pServerMsgGrounp();
            }

            return g_msglogin;
        }
    }
}
