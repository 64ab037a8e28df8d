/*
 * Handles the message that sets the room's maximum player count. handle parses "maxplaysize" from
 * the JSON, keeps it between 2 and 8, and logs the result. getMe lazily creates one shared
 * instance.
 */
using System;
using Newtonsoft.Json.Linq;

namespace MasterServer
{
    class msgsetMaxPlaySize : baseMsg
    {
        static msgsetMaxPlaySize g_msgRegRoom;
        /// <summary>
        /// Starts at 8 and is replaced on every handle call.
        /// </summary>
        public int m_maxplaysize = 8;
        public msgsetMaxPlaySize()
        {
            m_e_type = e_baseMsg.e_basemsg_maxplaysize;
        }
        public static msgsetMaxPlaySize getMe()
        {
            if (g_msgRegRoom == null)
            {
                g_msgRegRoom = new msgsetMaxPlaySize();
            }
            return g_msgRegRoom;
        }
        public override void handle(JObject jo)
        {
            m_maxplaysize = Convert.ToInt32(jo["maxplaysize"].ToString());
            // Out-of-range values are clamped rather than rejected: 12 becomes 8 and 0 or -3
            // becomes 2.
            if(m_maxplaysize<2)
            {
                m_maxplaysize = 2;
            }
            else if (m_maxplaysize>8)
            {
                m_maxplaysize = 8;
            }
            logMgr.log("maxplaysize  :"+ m_maxplaysize);
        }
    }
}
