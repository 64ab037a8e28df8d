/*
 * Sends the player's yuyan setting together with the message type and playid. The setting is read
 * from CommonConstants.LanguageType() at the moment of sending. Replies go through handle to
 * ExecuteJosnOk, which reads no field and returns an empty string, so nothing on the client
 * changes when the server answers.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class setyuyan : basePlayerMsg
    {
        static setyuyan g_stance = null;
        public setyuyan()
        {
            m_e_type = e_basePlayerMsg.e_setyuyan;
        }
        public static setyuyan getMe()
        {
            if (g_stance == null)
            {
                g_stance = new setyuyan();
            }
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
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("yuyan", CommonConstants.LanguageType()));

            sendData(sendata.ToString());
        }
    }
}
