/*
 * Requests gonggao content for the logged-in player and passes it to LoginServerMgr. send adds the
 * playid, the stored loginid and a Mobiletype of 1. On a reply with no errormsg or an empty one,
 * ExecuteJosnOk hands the content field to OngetgonggaoOk. With an errormsg it logs it and calls
 * OngetgonggaoError. ExecuteJosnError forwards its raw argument unchanged to that same error
 * callback.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class gonggao : basePlayerMsg
    {
        static gonggao g_stance = null;
        public gonggao()
        {
            m_e_type = e_basePlayerMsg.e_gonggao;
        }
        public static gonggao getMe()
        {
            if (g_stance == null)
            {
                g_stance = new gonggao();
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
                // Both gonggao and content must be present on success, because either one missing
                // makes ToString throw on null before OngetgonggaoOk is called.
                string gonggaotype = jo["gonggao"].ToString();
                string content = jo["content"].ToString();
                LoginServerMgr.getMe().OngetgonggaoOk(content);

            }
            else
            {
                logMgr.log("httpgonggao error  : " + errormsg);
                LoginServerMgr.getMe().OngetgonggaoError(errormsg);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().OngetgonggaoError(jsonText);

        }

        public void send()
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));
            // Mobiletype is always the integer 1 and is serialized as a JSON number, not a string.
            sendata.Add(new JProperty("Mobiletype", 1));
            sendData(sendata.ToString());
        }
    }
}
