/*
 * Records a player's starting weapons from a client message, so that later respawn broadcasts can
 * send them back.
 */
using Lidgren.Network;
using MSCommon;

namespace Mode4v4
{
    internal class M4v4ServerMsgSetInitialWeapon : base4v4ServerMsg
    {
        private static M4v4ServerMsgSetInitialWeapon g_msglogin;
        public M4v4ServerMsgSetInitialWeapon()
        {
            m_e_type = Mode4v4ServerMessageType.SetInitialWeapon;
        }
        public static M4v4ServerMsgSetInitialWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgSetInitialWeapon();
            }
            return g_msglogin;
        }
        public override void shutdown()
        {
            g_msglogin = null;
        }
        public override void handle(NetIncomingMessage msg)
        {
            // Layout is an Int32 player id, an Int32 weapon type, then a boolean. True stores the
            // weapon as m_WeaponMain and false as m_WeaponFu. Unknown ids are ignored, and nothing
            // is broadcast.
            int playerid = msg.ReadInt32();
            E_WeaponType e_WeaponType = (E_WeaponType)msg.ReadInt32();
            bool bl_errorDevice = msg.ReadBoolean();

            M4v4ServerRoomPlayer _roomplayer = M4v4ServerRoomMgr.getMe().getPlayer(playerid);
            if (_roomplayer == null)
            {
                return;
            }

            if (bl_errorDevice)
            {
                _roomplayer.m_WeaponMain = e_WeaponType;
            }
            else
            {
                _roomplayer.m_WeaponFu = e_WeaponType;
            }
        }
    }
}
