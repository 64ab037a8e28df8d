/*
 * Sends a room unregistration request and reacts to its reply. send posts the type, room id and
 * server id as JSON. handle calls closeServer.quit only when the reply's "data" field is exactly
 * "ok"; any other reply is ignored.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    class roomServerUnRegRoom : baseMsg
    {
        static roomServerUnRegRoom g_msgplayExit;
        public roomServerUnRegRoom()
        {
            m_e_type = e_baseMsg.e_basemsg_unRegroom;
        }
        public static roomServerUnRegRoom getMe()
        {
            if (g_msgplayExit == null)
            {
                g_msgplayExit = new roomServerUnRegRoom();
            }
            return g_msgplayExit;
        }
        public override void handle(JObject jo)
        {
            string sres = jo["data"].ToString();
            // The comparison is exact and case-sensitive, so "OK" or " ok" does not quit.
            if (sres == "ok")
            {
                closeServer.quit();
            }
        }
        public virtual void send(string serverid, string roomid)
        {
            JObject jo = new JObject();
            jo.Add(new JProperty("type", m_e_type));
            jo.Add(new JProperty("roomid", roomid));
            jo.Add(new JProperty("serverid", serverid));
            sendData(jo.ToString());
        }
    }
}
