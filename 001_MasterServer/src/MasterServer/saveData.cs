/*
 * Uploads a data string for the current player with the playid and loginid, and skips any upload
 * that would repeat the previous one. handle passes the reply to ExecuteJosnOk, which only logs
 * the reply's data field, and only when errormsg is missing or empty.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class saveData : basePlayerMsg
    {
        static saveData g_stance = null;
        public saveData()
        {
            m_e_type = e_basePlayerMsg.e_savaData;
        }
        public static saveData getMe()
        {
            if (g_stance == null)
            {
                g_stance = new saveData();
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
                string data = jo["data"].ToString();
                logMgr.log(data);
            }

            return string.Empty;

        }
        public void ExecuteJosnError(string jsonText)
        {

        }

        /// <summary>
        /// Holds the last string passed to sendData. It starts empty, so a first call with an empty
        /// string sends nothing.
        /// </summary>
        string m_olddata = string.Empty;
        public void send(string data)
        {
            // Example: send("a") sends and stores "a", a second send("a") returns here, and
            // send("b") sends again. The comparison is against what was sent, not against what the
            // server confirmed.
            if (m_olddata == data)
                return;

            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));
            sendata.Add(new JProperty("data", data));
            sendData(sendata.ToString());
            // The value is stored only after sendData returns, so if sendData throws, the same
            // data is tried again on the next call.
            m_olddata = data;
        }
    }
}
