/*
 * Singleton message that requests the player's invite-reward claim state. It passes the lingqu int
 * array from the reply to ui_InvitePrize.SetButtonActive. send posts only the type and play id,
 * and handle reads no error field.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;
using System.Collections.Generic;

namespace MasterServer
{
    internal class inviteOfinfo : basePlayerMsg
    {
        static inviteOfinfo g_stance = null;
        public Dictionary<double, Info> m_inviteInfo = new Dictionary<double, Info>();
        public inviteOfinfo()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_inviteOfinfo;
            
        }
        public static inviteOfinfo getMe()
        {
            if (g_stance == null)
            {
                g_stance = new inviteOfinfo();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {

            if (jo["data"] != null)
            {
               
                    // lingqu is read from inside data. inviteOfgetAward.handle calls send after
                    // each claim, so this refreshes the button state after every successful claim.
                    int[] dataall =jo["data"]["lingqu"].ToObject<int[]>();
                    ui_InvitePrize.getMe().SetButtonActive(dataall);
                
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
