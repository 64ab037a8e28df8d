/*
 * Re-broadcasts a ResetSyncObject message exactly as received, passing true to sendMsgToAll. This
 * class keeps the base shutdown, so this file never clears its static instance.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

namespace Mode4v4
{
    internal class M4v4ServerMsgResetSyncObject : base4v4ServerMsg
    {
        private static M4v4ServerMsgResetSyncObject g_msglogin;
        public M4v4ServerMsgResetSyncObject()
        {
            m_e_type = Mode4v4ServerMessageType.ResetSyncObject;
        }
        public static M4v4ServerMsgResetSyncObject getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgResetSyncObject();
            }
            return g_msglogin;
        }

        public override void handle(NetIncomingMessage msg)
        {
            sendMsgToAll(msg, true);
        }
    }
}
