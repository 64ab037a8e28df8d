/*
 * Sends a message of type e_heart with the play id and login id. ExecuteJosnOk returns an empty
 * string and changes nothing, so the reply has no effect.
 */
using UnityEngine;


using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
    class ios_houtai : basePlayerMsg
    {
        static ios_houtai g_stance = null;

        public ios_houtai()
        {
            m_e_type = e_basePlayerMsg.e_heart;
        }

        public static ios_houtai getMe()
        {
            if (g_stance == null)
                g_stance = new ios_houtai();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }
        public string ExecuteJosnOk(JObject jo)
        {
            return string.Empty;
        }

        public void ExecuteJosnError(string jsonText)
        {

        }

        public void send()
        {
            JObject jo = new JObject(new JProperty("type", m_e_type), new JProperty("playid", Account.getMe().getPlayId().ToString()), new JProperty("loginid", LoginServerMgr.getMe().m_loginid)
);
            sendData(jo.ToString());
        }
    }
}
