/*
 * Obtains this server's numeric id from the platform server. send posts the type and password
 * field, writing a copy without the password to the console. handle parses the reply's id and
 * stores it as both the server id and the room id in ServerMgr. It then sets m_isGetServerID,
 * which the login and room-registration sends check before sending.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MasterServer
{  
    class msgGetServerID : baseMsg
    {
        static msgGetServerID g_msglogin = null;
        //是否已获取serverid；
        public bool m_isGetServerID = false;
        public msgGetServerID()
        {
            m_e_type = e_baseMsg.e_basemsg_GetServerID;
        }
        public static msgGetServerID getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new msgGetServerID();
            }
            return g_msglogin;
        }
        public override void handle(JObject jo)
        {
            // Convert.ToInt32 throws if the id field holds text that is not an integer.
            int id =  Convert.ToInt32(jo["id"].ToString());
            Singleton<ServerMgr>.getMe().m_ServerId = id;
            Singleton<ServerMgr>.getMe().m_roomId = id;
            m_isGetServerID = true;
            logMgr.log("获取serverid ok:" + Singleton<ServerMgr>.getMe().m_ServerId);
        }

        public virtual void send()
        {
            // Once an id is held, further requests are skipped; a second call before the reply
            // still sends again.
            if (m_isGetServerID)
            {
                return;
            }

            string mima = "MASTER_SERVER_PASSWORD";
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("mima", mima));
            JObject logtext = (JObject)posttext.DeepClone();
            logtext.Remove("mima");
            Console.WriteLine(logtext.ToString());
            sendData(posttext.ToString());
            logMgr.log("获取serverid");
        }
    }

}
