/*
 * Requests player data for a given loginid by sending type e_getdata, the current playid and that
 * loginid. handle passes the reply to ExecuteJosnOk, which reads typeId first. When errormsg is
 * absent or empty, it also reads data, gold and level. It passes nothing on and returns an empty
 * string.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class getdata : basePlayerMsg
    {
        static getdata g_stance = null;
        public getdata()
        {
            m_e_type = e_basePlayerMsg.e_getdata;
        }
        public static getdata getMe()
        {
            if (g_stance == null)
            {
                g_stance = new getdata();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }
        public string ExecuteJosnOk(JObject jo)
        {

            // typeId is read before the error check, so a reply without typeId throws even when it
            // only carries an errormsg.
            string typeid = jo["typeId"].ToString();

            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
            }
            if (errormsg == string.Empty)
            {
                string data = jo["data"].ToString();
                string gold = jo["gold"].ToString();
                string level = jo["level"].ToString();
            }

            return string.Empty;

        }
        public void ExecuteJosnError(string jsonText)
        {

        }

        public void send(string loginid)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            // Unlike most requests in this namespace, the loginid comes from the caller rather
            // than from LoginServerMgr.
            sendata.Add(new JProperty("loginid", loginid));
            sendData(sendata.ToString());
        }
    }
}
