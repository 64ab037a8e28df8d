/*
 * Broadcasts the position and rotation of one networked object to all clients through a shared
 * instance that shutdown clears.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgOBjSync : base4v4ServerMsg
    {
        static M4v4ServerMsgOBjSync g_msglogin;
        public M4v4ServerMsgOBjSync()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_ObjectUpdate;
        }

        public static M4v4ServerMsgOBjSync getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgOBjSync();
            }
            return g_msglogin;
        }
        //=========================================== 收发处理 ==============================================//
        public override void shutdown()
        {
            g_msglogin = null;
        }
        /// <summary>
        /// Only x and y of the position are sent, and each float is passed through FloatToInt16
        /// before it is written.
        /// </summary>
        public void SendObjectUpdate(int index, Vector2 position,Quaternion rot)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            
            msg.Write(index);
            msg.Write(FloatToInt16(position.x));
            msg.Write(FloatToInt16(position.y));

            // Rotation is written in w, x, y, z order, unlike the x, y, z, w order used for bullet
            // effects.
            msg.Write(FloatToInt16(rot.w));
            msg.Write(FloatToInt16(rot.x));
            msg.Write(FloatToInt16(rot.y));
            msg.Write(FloatToInt16(rot.z));

            sendMsgToAll(msg, false);
        }
    }

}
