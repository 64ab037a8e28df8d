/*
 * Relays an emoji message to everyone by passing the incoming message straight to sendMsgToAll
 * with false, while the other broadcasts here pass true.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace Mode4v4
{
    //表情
    internal class M4v4ServerMsgSendEmoji : base4v4ServerMsg
    {
        private static M4v4ServerMsgSendEmoji g_msglogin;
        public M4v4ServerMsgSendEmoji()
        {
            m_e_type = Mode4v4ServerMessageType.SendEmoji;
        }
        public static M4v4ServerMsgSendEmoji getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgSendEmoji();
            }
            return g_msglogin;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg, false);
        }
    }
}
