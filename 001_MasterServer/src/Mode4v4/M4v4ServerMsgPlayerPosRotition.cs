/*
 * Relays a client's position and rotation message, passing the sender's player id to
 * sendMsgToAllOnlySelf to choose the recipients.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace Mode4v4
{
    //服务器发送玩家位置和旋转消息
    internal class M4v4ServerMsgPlayerPosRotition : base4v4ServerMsg
    {
        private static M4v4ServerMsgPlayerPosRotition g_msglogin;
        public M4v4ServerMsgPlayerPosRotition()
        {
            m_e_type = Mode4v4ServerMessageType.client_logic_PlayerPosRotition;
        }
        public static M4v4ServerMsgPlayerPosRotition getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgPlayerPosRotition();
            }
            return g_msglogin;
        }

        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
            NetOutgoingMessage outmsg = createOutMessage();
            // The copy is written from msg before the player id is read from it.
            outmsg.WriteEx(msg);
            int playid = msg.ReadInt32();
            sendMsgToAllOnlySelf(outmsg, playid, true);
        }
    }
}
