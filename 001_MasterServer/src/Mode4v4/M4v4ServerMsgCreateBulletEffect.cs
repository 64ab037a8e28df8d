/*
 * Builds a bullet-effect creation message from server-side data and broadcasts it to all clients.
 * getMe hands out one shared instance until shutdown clears it.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgCreateBulletEffect : base4v4ServerMsg
    {
        static M4v4ServerMsgCreateBulletEffect g_msglogin;
        public M4v4ServerMsgCreateBulletEffect()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_CreateDestroyBulletEffect;
		}
		
		public static M4v4ServerMsgCreateBulletEffect getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgCreateBulletEffect();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}

        /// <summary>
        /// Layout after the short type header: a fresh id from CreateUUID, the weapon type as one
        /// byte, the player id, the position, the rotation and the destroy time. Each float is
        /// passed through base4v4ClientMsg.FloatToInt16.
        /// </summary>
        public void SendCreateMsgToAllClient(E_WeaponType e_WeaponType, int playerid, Vector3 vec, Quaternion quaternion, float DestroyTime)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write((int)CreateUUID.CreateID());
            msg.Write((byte)(int)e_WeaponType);
            msg.Write(playerid);
            msg.Write(base4v4ClientMsg.FloatToInt16(vec.x));
            // Only x and y of the position are sent, and vec.z is dropped.
            msg.Write(base4v4ClientMsg.FloatToInt16(vec.y));

            msg.Write(base4v4ClientMsg.FloatToInt16(quaternion.x));
            msg.Write(base4v4ClientMsg.FloatToInt16(quaternion.y));
            msg.Write(base4v4ClientMsg.FloatToInt16(quaternion.z));
            msg.Write(base4v4ClientMsg.FloatToInt16(quaternion.w));

            msg.Write(base4v4ClientMsg.FloatToInt16(DestroyTime));
            sendMsgToAll(msg, true);
        }
    }
}
