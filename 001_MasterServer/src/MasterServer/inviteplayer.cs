/*
 * Singleton message that submits another account string, otheracc, together with the player's
 * nickname and play id. It then credits the gold the server returns. handle shows errormsg in
 * ui_messageBox2 but does not return, so a data block in the same reply is still processed.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;
using UnityEngine;


namespace MasterServer
{
    internal class inviteplayer : basePlayerMsg
    {
        static inviteplayer g_stance = null;
        public inviteplayer()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_inviteplayer;

        }
        public static inviteplayer getMe()
        {
            if (g_stance == null)
            {
                g_stance = new inviteplayer();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
              
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString(errormsg);
            }


            if (jo["data"] != null)
            {

                // There is no null or NaN check here, so data must contain a numeric gold value or
                // the cast throws.
                double goldnum = (double)jo["data"]["gold"];
                {

                  
                    string url1 = "ui_new/ui_new/duihuanma/jinbi";
                    // Gold passes through its string form, so only whole values survive int.Parse:
                    // 100 becomes "100" and adds 100 to m_gold.
                    string str1 = goldnum.ToString();

                    Account.getMe().m_gold +=int.Parse(str1);

                    UI_ExchangeSuccess.ShowOrHide(true);
                  
                    UI_ExchangeSuccess.getMe().RigisterCallback(url1, str1);
                    // Next runs only on this success path, after the exchange popup's callback is
                    // registered.
                    ExchangeHandleMgr.getMe().Next();
                }

            }




        }

        public void send(string otheracc)
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("nickName", Account.getMe().getPlayerName()));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o.Add(new JProperty("otheracc", otheracc));
          
           
            sendData(o.ToString());
        }
    }
}
