/*
 * Singleton player message that asks the server for a weapon array for the current player and
 * applies the reply. send posts the message type and play id through sendData. handle takes the
 * parsed JSON reply and logs errormsg if present. When data exists, it reads data as an int array
 * and distributes it to the UI and Weapom_weekfree.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;

namespace MasterServer
{
    internal class LimitWeapon : basePlayerMsg
    {
        private static LimitWeapon g_stance=null;
        public  LimitWeapon()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_LimitWeapon;
        }
        public static LimitWeapon getMe()
        {
            // The instance is created lazily on first use, and getMe hands the same object to
            // every caller.
            if (g_stance ==null)
            {
                g_stance = new LimitWeapon();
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
                // data must hold at least two entries: dataall[0] goes to Setzhuwuqi and
                // dataall[1] to Setfudwuqi as E_WeaponType, whether or not ui_4v4Pipei is present.
                int [] dataall=jo["data"].ToObject<int[]>();
                // ui_4v4Pipei.getMe() is tested as a bool, so only the array hand-off is skipped
                // when that instance is absent.
                if (ui_4v4Pipei.getMe())
                {
                    ui_4v4Pipei.getMe().SetWeeksweapon(dataall);
                }
                Weapom_weekfree.getMe().Setzhuwuqi((E_WeaponType)dataall[0]);
                Weapom_weekfree.getMe().Setfudwuqi((E_WeaponType)dataall[1]);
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
