/*
 * Singleton message that asks the server about the player's invite state and picks which invite
 * box to show. send posts the type and play id. handle opens ui_inputinventbox when the reply has
 * an error key. When the reply has data, it opens ui_invented and fills it with the raw data JSON
 * text.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;

namespace MasterServer
{
    internal class getinvite_info : basePlayerMsg
    {
        static getinvite_info g_stance = null;
        public getinvite_info()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_isinvite;
            
        }
        public static getinvite_info getMe()
        {
            if (g_stance == null)
            {
                g_stance = new getinvite_info();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            string errormsg = string.Empty;
            // Unlike the other handlers here, the key checked is error rather than errormsg.
            if (jo["error"] != null)
            {
                ui_inputinventbox.ShowOrHide(true);
            }
            if (jo["data"] != null)
            {
                ui_invented.ShowOrHide(true);
                // data is passed in its JSON string form, whatever its JSON type.
                ui_invented.getMe().setString(jo["data"].ToString());
            }
        }

        public void send()
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(o.ToString());
        }
    }
}
