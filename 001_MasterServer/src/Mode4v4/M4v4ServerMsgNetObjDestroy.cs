/*
 * Tells every client that the networked object with a given id has been destroyed. Server code
 * triggers this by calling SendObjDestroyMsg.
 */
using Lidgren.Network;
using UnityEngine;
using MSCommon;
namespace Mode4v4
{
    class M4v4ServerMsgNetObjDestroy : base4v4ServerMsg
    {
        static M4v4ServerMsgNetObjDestroy g_msglogin;
        public M4v4ServerMsgNetObjDestroy()
            : base()
        {
            m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_ObjDestroy;
        }
        
        public static M4v4ServerMsgNetObjDestroy getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new M4v4ServerMsgNetObjDestroy();
            }
            return g_msglogin;
        }
        
        public override void shutdown()
        {
            g_msglogin = null;
        }
        /// <summary>
        /// Layout: the short type header, then the uuid as a 32-bit int.
        /// </summary>
        public void SendObjDestroyMsg(int uuid)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write(uuid);
            sendMsgToAll(msg, true);
        }
    }

}
