/*
 * Relays a weapon-drop message unchanged to all clients, through a lazily created shared handler.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgDropWeapon : base4v4ServerMsg
    {
        static M4v4ServerMsgDropWeapon g_msglogin;
        public M4v4ServerMsgDropWeapon()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.DropWeapon;
		}
		
		public static M4v4ServerMsgDropWeapon getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgDropWeapon();
		    }
            return g_msglogin;
		}

        public override void handle(NetIncomingMessage msg)
        {
            
            // This handler changes no server state; it only forwards the drop.
            sendMsgToAll(msg, true);
        }
    }

}
