/*
 * Sends a request that carries only the current play id over the shared player websocket, and
 * turns the reply into one of two callbacks on the login server manager. One lazily created
 * instance is reached through getMe. The base class dispatch calls handle, and handle passes the
 * reply to ExecuteJosnOk.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
    class TimeLimit: basePlayerMsg
    {
        /// <summary>
        /// Created on the first getMe call and reused after that.
        /// </summary>
        static TimeLimit g_stance = null;
        
        public TimeLimit()
        {
            m_e_type = e_basePlayerMsg.e_timeLimit;
        }
        
        public static TimeLimit getMe()
        {
            if (g_stance == null)
                g_stance = new TimeLimit();
            return g_stance;
        }
        
        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }
        public string ExecuteJosnOk(JObject jo)
        {
            string strErrorCode = string.Empty;

            if (jo["errormsg"] != null)
            {
                strErrorCode = jo["errormsg"].ToString();
            }
            
            // Success depends only on the errormsg text being empty, so a reply with no errormsg
            // key reaches OnTimelimitOk whatever data holds.
            if (strErrorCode == string.Empty)
            {
                string strContent = string.Empty;
                if (jo["data"] != null)
                {
                    strContent = jo["data"].ToString();
                }
                LoginServerMgr.getMe().OnTimelimitOk();
            }
            else
            {
                LoginServerMgr.getMe().OnTimelimitError();
            }
            return string.Empty;
        }
        
        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().OnTimelimitError();
        }
        
        public void send()
        {
            // The message type is the enum value set in the constructor, and the play id is sent
            // as a string.
            JObject jo = new JObject(new JProperty("type", m_e_type), new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(jo.ToString());
        }
    }
}
