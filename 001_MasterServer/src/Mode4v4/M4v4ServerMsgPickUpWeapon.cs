/*
 * Relays a weapon pickup. The incoming message is copied into an outgoing one, and a flag in its
 * payload decides whether the copy goes to sendMsgToAll or to sendMsgToAllOnlySelf with the named
 * player id.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgPickUpWeapon : base4v4ServerMsg
    {
        static M4v4ServerMsgPickUpWeapon g_msglogin;
        public M4v4ServerMsgPickUpWeapon() 
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.PickUpWeapon;
        }


        public static M4v4ServerMsgPickUpWeapon getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgPickUpWeapon();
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
            // The copy is made before the reads below advance the read position.
            outmsg.WriteEx(msg);
            // The payload starts with this bool, followed by the player id as a 32-bit int.
            bool PickeUpWeaponSelf = msg.ReadBoolean();
            int playerid = msg.ReadInt32();
            if (PickeUpWeaponSelf)
            {
                sendMsgToAll(outmsg, true);
            }
            else
            {
                sendMsgToAllOnlySelf(outmsg, playerid, true);
            }
            
        }
    }
}
