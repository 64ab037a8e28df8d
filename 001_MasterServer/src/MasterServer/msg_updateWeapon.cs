/*
 * Defines the weapon record and a singleton message that fetches owned items of a given
 * weapon_type for ui_weapon. On an error, handle passes an empty array to
 * setWeaponOwered_callback. On data, it passes the deserialized array instead. Both calls happen
 * only when ui_weapon exists, so a reply with both keys fires the callback twice, empty array
 * first.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;

namespace MasterServer
{
    /// <summary>
    /// This is the JSON shape of each data entry: id as text and num as an integer count.
    /// </summary>
    public class weapon
    {
        public string id;
        public int num;
    }
    internal class msg_updateWeapon : basePlayerMsg
    {
        private static msg_updateWeapon g_stance=null;
        public  msg_updateWeapon()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_updateWeapon;
         
        }
        public static msg_updateWeapon getMe()
        {
            if (g_stance == null)
            {
                g_stance = new msg_updateWeapon();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            
            string errormsg = (string)jo["errormsg"];
            if (errormsg != null)
            {
                logMgr.log(errormsg);
                // A zero-length array is passed so the UI callback still runs when the server
                // reports an error.
                weapon [] dataall1=new weapon[0];

                if (ui_weapon.getMe())
                {
                    ui_weapon.getMe().setWeaponOwered_callback(dataall1);
                }
            }

            if (jo["data"] != null)
            {

                
                weapon[] dataall = jo["data"].ToObject<weapon[]>();
                if (ui_weapon.getMe())
                {
                    ui_weapon.getMe().setWeaponOwered_callback(dataall);
                }
            }
           
        }

        /// <summary>
        /// msg_addItem calls this with "weapon" after a successful add.
        /// </summary>
        public virtual void send(string weapon_type)
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o.Add(new JProperty("weapon_type", weapon_type));
            
            sendData(o.ToString());
        }
    }
}
