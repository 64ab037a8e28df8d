/*
 * Singleton message that fetches the player's exchanged weapons and registers them with
 * Weapom_weekfree. send posts the type and play id. handle logs errormsg if present. If data is
 * present, it adds each id from the int array in order via Addduihuanweapon. When ui_4v4Pipei
 * exists, it then sets that UI's m_Canweaponuishow flag.
 */
using Newtonsoft.Json.Linq;
using MSCommon;
using MasterServer;

namespace MasterServer
{
    internal class msg_duihuanweapon : basePlayerMsg
    {
        private static msg_duihuanweapon g_stance=null;
        public  msg_duihuanweapon()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_duihuanWeapon;
        }
        public static msg_duihuanweapon getMe()
        {
            if (g_stance == null)
            {
                g_stance = new msg_duihuanweapon();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            string errormsg = (string)jo["errormsg"];
            if (errormsg != null)
            {
                logMgr.log(errormsg);
            }
            if (jo["data"] != null)
            {
                int[] dataall = jo["data"].ToObject<int[]>();
                // An empty array adds nothing but still reaches the flag below.
                for (int i = 0; i < dataall.Length; i++)
                {
                    Weapom_weekfree.getMe().Addduihuanweapon(dataall[i]);
                }
                // The flag is set only after every id in the array has been added.
                if (ui_4v4Pipei.getMe())
                {
                    ui_4v4Pipei.getMe().m_Canweaponuishow = true;
                } 
              
            }
        }


        public virtual void send()
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(o.ToString());
        }
    }
}
