/*
 * Sends a touxiang value, taken from the send parameter named path, with the playid, and stores
 * the server's answer. When errormsg is absent or empty, ExecuteJosnOk writes the reply's data
 * field straight into Account.m_touxiang. A reply with an errormsg leaves that field as it was. No
 * error callback is made, and the class defines no ExecuteJosnError.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class set_Touxiang : basePlayerMsg
    {
        static set_Touxiang g_stance = null;
        public set_Touxiang()
        {
            m_e_type = e_basePlayerMsg.e_touxiang;
        }
        public static set_Touxiang getMe()
        {
            if (g_stance == null)
            {
                g_stance = new set_Touxiang();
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
                // The value is written from the reply rather than from what was sent, so the
                // account holds whatever the server returned.
                Account.getMe().m_touxiang = data;
            }

            return string.Empty;

        }
        public void send(string path)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("touxiang", path));
            sendData(sendata.ToString());
        }
    }
}
