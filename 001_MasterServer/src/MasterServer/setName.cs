/*
 * Sends a new name for the player with type e_changeName and the playid, then applies the name the
 * server returns. On a reply with no errormsg or an empty one, the data field is written into
 * Account through setPlayerName. An errormsg leaves the stored name unchanged. This class defines
 * no ExecuteJosnError.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class setName : basePlayerMsg
    {
        static setName g_stance = null;
        public setName()
        {
            m_e_type = e_basePlayerMsg.e_changeName;
        }
        public static setName getMe()
        {
            if (g_stance == null)
            {
                g_stance = new setName();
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
                // The stored name is the server's data value, not the argument given to send, so
                // the account keeps whatever form the server returned.
                Account.getMe().setPlayerName(data);
            }

            return string.Empty;

        }
        public void send(string name)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("name", name));
            sendData(sendata.ToString());
        }
    }
}
