/*
 * Server-side handler for skill releases, created lazily by getMe. handle forwards each incoming
 * message to all players unchanged.
 */
using Lidgren.Network;
using MSCommon;

namespace Mode4v4
{
    class M4V4ServerMsgReleaseSkill : base4v4ServerMsg
    {
        static M4V4ServerMsgReleaseSkill g_msglogin = null;
        public M4V4ServerMsgReleaseSkill()
        {
            m_e_type = Mode4v4ServerMessageType.ReleaseSkill;
        }
        public static M4V4ServerMsgReleaseSkill getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4V4ServerMsgReleaseSkill();
            }
            return g_msglogin;
        }

        /// <summary>
        /// No fields are read, so the payload is passed on exactly as the sender built it.
        /// </summary>
        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg, true);
        }
    }
}
