/*
 * Server-side handler, kept as a lazily created singleton, for weapon changes. It forwards the
 * incoming message to all players through sendMsgToAll. shutdown clears the static instance so the
 * next getMe builds a new one.
 */
using Lidgren.Network;
using MSCommon;

namespace Mode4v4
{
    class M4V4ServerMsgChangeWeapon : base4v4ServerMsg
    {
        static M4V4ServerMsgChangeWeapon g_msglogin = null;
        public M4V4ServerMsgChangeWeapon()
        {
            m_e_type = Mode4v4ServerMessageType.PlayerChangeWeapon;
        }
        public static M4V4ServerMsgChangeWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4V4ServerMsgChangeWeapon();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {


            // The message is passed on as received, without being read or changed here.
            sendMsgToAll(msg, true);

        }
    }
}
