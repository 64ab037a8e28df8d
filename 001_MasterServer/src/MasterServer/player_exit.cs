/*
 * Sends an exit request with only the type and playid, and reports the result to LoginServerMgr.
 * ExecuteJosnOk calls onExitOk when errormsg is absent or empty. Otherwise it logs the errormsg
 * and calls onExitError. A transport error through ExecuteJosnError also calls onExitError.
 * Neither callback receives any text, so the server's message appears only in the log.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class player_exit : basePlayerMsg
    {
        static player_exit g_stance = null;
        public player_exit()
        {
            m_e_type = e_basePlayerMsg.e_exit;
        }
        public static player_exit getMe()
        {
            if (g_stance == null)
            {
                g_stance = new player_exit();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }

        public string ExecuteJosnOk(JObject jo)
        {

            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
            }
            if (errormsg == string.Empty)
            {
                LoginServerMgr.getMe().onExitOk();

            }
            else
            {
                logMgr.log("httpplayer_exit error  : " + errormsg);
                LoginServerMgr.getMe().onExitError();
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().onExitError();

        }

        public void send()
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(sendata.ToString());
        }
    }
}
