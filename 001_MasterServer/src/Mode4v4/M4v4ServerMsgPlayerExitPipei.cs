/*
 * Handles a player leaving before a match through the ExitPiPei message. The player is closed and
 * removed from the room, and an empty room shuts the server room down.
 */
using Lidgren.Network;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgPlayerExitPipei : base4v4ServerMsg
    {
        private static M4v4ServerMsgPlayerExitPipei g_msglogin;
        public M4v4ServerMsgPlayerExitPipei()
        {
            m_e_type = Mode4v4ServerMessageType.ExitPiPei;
        }
        public static M4v4ServerMsgPlayerExitPipei getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgPlayerExitPipei();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }

        public override void handle(NetIncomingMessage msg)
        {
            int playid = msg.ReadInt32();

            exitpipei(playid);
        }

        public void exitpipei(int playid)
        {
            M4v4ServerRoomPlayer thisroomplayer = M4v4ServerRoomMgr.getMe().getPlayer(playid);
            if (thisroomplayer != null)
            {
                thisroomplayer.onClose();
            }
            // deletePlayer returns at once for an unknown id (null), so the count check below
            // still runs and an empty room is still shut down.
            M4v4ServerRoomMgr.getMe().deletePlayer(thisroomplayer);

            if (M4v4ServerRoomMgr.getMe().getPlayerNum() > 0)
            {
                return;
            }

            Singleton<M4v4ServerMgr>.getMe().shutdown();
        }
    }
}
