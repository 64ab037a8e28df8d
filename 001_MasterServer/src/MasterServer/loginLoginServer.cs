/*
 * Logs this game server in to the platform server. send builds a JSON login carrying the message
 * type, the password field, ServerMgr's server id and the p2p ip and port. It logs a copy of that
 * message without the password and then sends the full one. m_islogining blocks overlapping
 * attempts until msgMgr routes the reply into handle, which sets m_islogin and clears the attempt
 * flag. Like room registration, send waits for a server id from msgGetServerID and for a non-empty
 * p2p address.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MasterServer
{  
    class loginLoginServer : baseMsg
    {
        static loginLoginServer g_msglogin = null;
        //是否登陆成功；
        public bool m_islogin = false;
        /// <summary>
        /// True from a send until its reply arrives; while it stays true, send returns without
        /// sending.
        /// </summary>
        public bool m_islogining = false;
        public loginLoginServer()
        {
            m_e_type = e_baseMsg.e_basemsg_login;
        }
        public static loginLoginServer getMe()
        {
            if (g_msglogin == null)
            {
                g_msglogin = new loginLoginServer();
            }
            return g_msglogin;
        }
        public override void handle(JObject jo)
        {
            m_islogin = true;
            m_islogining = false;
            logMgr.log("登陆服务器成功！");
        }

        public virtual void send(string data)
        {
            if (m_islogining)
            {
                return;
            }            
            if (CommonConstants.Serverip_p2p == string.Empty)
            {
                return;
            }
            if(msgGetServerID.getMe().m_isGetServerID == false)
            {
                return;
            }
            m_islogining = true;
            string mima = "MASTER_SERVER_PASSWORD";
            JObject posttext = new JObject();
            //平台登陆
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("mima",mima));
            posttext.Add(new JProperty("id", Singleton<ServerMgr>.getMe().m_ServerId));
            posttext.Add(new JProperty("ip", CommonConstants.Serverip_p2p));
            posttext.Add(new JProperty("port", CommonConstants.ServerPort_p2p));
            // The log copy is a deep clone, so removing mima from it leaves the outgoing posttext
            // unchanged.
            JObject logtext = (JObject)posttext.DeepClone();
            logtext.Remove("mima");
            logMgr.log("websocket login" + logtext.ToString());
            sendData(posttext.ToString());
        }
    }

}
