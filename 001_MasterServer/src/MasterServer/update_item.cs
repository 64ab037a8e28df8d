/*
 * Defines the Items record and a singleton message that requests the player's items. When the
 * reply has data, it passes the deserialized Items array to ui_Backpack.UpdateBackPack. errormsg
 * is checked but ignored.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;

namespace MasterServer
{
    /// <summary>
    /// Items has the same fields as weapon in msg_updateWeapon: a string id and an integer num.
    /// </summary>
    public class Items
    {
        public string id;
        public int num;
    }
    internal class update_item : basePlayerMsg
    {
        static update_item g_stance = null;

        public update_item()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_updateitem;
        }

        public static update_item getMe()
        {
            if (g_stance == null)
            {
                g_stance = new update_item();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {

            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
            }
            if (jo["data"] != null)
            {

                Items[] dataall = jo["data"].ToObject<Items[]>();
                // ui_Backpack.getMe() must return an instance here, since it is called without the
                // existence test used for the other UIs.
                ui_Backpack.getMe().UpdateBackPack(dataall);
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
