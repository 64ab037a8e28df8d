/*
 * Sends a respawn for a player, triggered by the death handler either at once or after a timer.
 * The broadcast carries the player id and the player's current m_WeaponMain and m_WeaponFu as
 * Int32 values, so weapons stored by SetInitialWeapon are what clients receive. Incoming
 * PlayerResurgence messages are accepted and ignored.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgResurgence : base4v4ServerMsg
    {
        private static M4v4ServerMsgResurgence g_msglogin;
        public M4v4ServerMsgResurgence()
        {
            m_e_type = Mode4v4ServerMessageType.PlayerResurgence;
        }
        public static M4v4ServerMsgResurgence getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgResurgence();
            }
            return g_msglogin;
        }

        public override void shutdown()
        {
            g_msglogin = null;
        }

        public void SendResurgence(int playerid)
        {
            // The player is looked up when the respawn is sent, so a player who left before a
            // delayed respawn fired gets nothing.
            M4v4ServerRoomPlayer diePlayer = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            if (diePlayer == null)
            {
                return;
            }

            NetOutgoingMessage outmsg = createOutMessage();
            outmsg.Write((short)m_e_type);
            outmsg.Write(playerid);
            outmsg.Write((int)diePlayer.m_WeaponMain);
            outmsg.Write((int)diePlayer.m_WeaponFu);
            sendMsgToAll(outmsg, true);
        }

        public override void handle(NetIncomingMessage msg)
        {
        }
    }
}
