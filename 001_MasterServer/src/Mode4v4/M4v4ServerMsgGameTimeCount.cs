/*
 * Broadcasts a time value, supplied by the caller of SendTimeCount, to all clients through one
 * lazily created instance.
 */
using Lidgren.Network;
namespace Mode4v4
{
    class M4v4ServerMsgGameTimeCount : base4v4ServerMsg
    {
        static M4v4ServerMsgGameTimeCount g_msglogin;
        public M4v4ServerMsgGameTimeCount()
		{
			m_e_type = MSCommon.Mode4v4ServerMessageType.GameTimeCount;
		}
		
		public static M4v4ServerMsgGameTimeCount getMe()
		{
            if (g_msglogin == null)
		    {
                g_msglogin = new M4v4ServerMsgGameTimeCount();
		    }
            return g_msglogin;
		}
		public override void shutdown()
		{
            g_msglogin=null;
		}
        /// <summary>
        /// Layout: the short type header followed by time as a 32-bit int, with no unit conversion.
        /// </summary>
        public void SendTimeCount(int time)
        {
            NetOutgoingMessage msg = createOutMessage();
            msg.Write((short)(int)m_e_type);
            msg.Write(time);
            sendMsgToAll(msg,false);
        }
    }
}
