/*
 * Relays aim updates. The incoming message is copied into a new outgoing message and passed to
 * sendMsgToAllOnlySelf, together with the player id read from its payload.
 */
using Lidgren.Network;
using UnityEngine;
namespace Mode4v4
{
    class M4v4ServerMsgPlayerAim : base4v4ServerMsg
    {
        static M4v4ServerMsgPlayerAim g_msglogin;
        public M4v4ServerMsgPlayerAim()
		{
            m_e_type = MSCommon.Mode4v4ServerMessageType.PlayerSyncAim;
		}
		public static M4v4ServerMsgPlayerAim getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgPlayerAim();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}
		//=========================================== 收发处理 ==============================================//
		public override void handle(NetIncomingMessage msg)
		{
            NetOutgoingMessage outmsg = createOutMessage();
            // The copy is made before ReadInt32 advances the read position, and the player id is
            // the first field of the payload.
            outmsg.WriteEx(msg);
            int playid = msg.ReadInt32();
            
             sendMsgToAllOnlySelf(outmsg, playid, true);
        }
    }

}
