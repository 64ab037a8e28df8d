/*
 * Singleton message that fetches the player's invite-reward list and feeds it to ui_InvitePrize.
 * send posts the type and play id. handle refreshes the UI with an empty list when errormsg is
 * present and with the deserialized people list when data is present. A reply carrying both
 * therefore updates the UI twice, ending with the data.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;
using System.Collections.Generic;


namespace MasterServer
{
    internal class awardofplayer : basePlayerMsg
    {
        static awardofplayer g_stance = null;
        public awardofplayer()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_awardplayer;
            
        }
        public static awardofplayer getMe()
        {
            if (g_stance == null)
            {
                g_stance = new awardofplayer();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            string errormsg = string.Empty;
            // The error text itself is never read; clearing the UI with an empty list is the only
            // reaction.
            if (jo["errormsg"] != null)
            {

                List<people> input = new List<people>();
                ui_InvitePrize.getMe().UpdateuiInfo(input);

            }
            if (jo["data"] != null)
            {
                List<people> dataall = new List<people>();
                dataall= jo["data"].ToObject<List<people>>();
                ui_InvitePrize.getMe().UpdateuiInfo(dataall);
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
