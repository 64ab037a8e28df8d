/*
 * Singleton message that claims an invite reward for a given count and applies the granted gold or
 * skin. send(num) posts the type, play id and the count as the string field renshu. handle stops
 * after showing errormsg in ui_messageBox2, or when data is missing. Otherwise it credits gold,
 * unlocks a skin, or both, showing UI_ExchangeSuccess for each. It then advances ExchangeHandleMgr
 * and resends inviteOfinfo.
 */
using MasterServer;
using Newtonsoft.Json.Linq;
using MSCommon;


namespace MasterServer
{
    internal class inviteOfgetAward : basePlayerMsg
    {
        static inviteOfgetAward g_stance = null;
        public inviteOfgetAward()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_inviteOfgetAward;
            
        }
        public static inviteOfgetAward getMe()
        {
            if (g_stance == null)
            {
                g_stance = new inviteOfgetAward();
            }
            return g_stance;
        }

        override public void handle(JObject jo)
        {
            string errormsg = string.Empty;
            // An error aborts the handler, so neither ExchangeHandleMgr.Next nor the inviteOfinfo
            // request runs.
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
                ui_messageBox2.getMe().setString(errormsg);
                return;
            }
            if(jo["data"]==null)
            {
                return;
            }

            if (jo["data"]["gold"] != null)
            {
                // The explicit cast throws if gold is not numeric; NaN is filtered on the next
                // line.
                double goldnum= (double)jo["data"]["gold"];
                if (!double.IsNaN(goldnum))
                {
              
                    string url1 = "ui_new/ui_new/duihuanma/jinbi";
                    string str1 = goldnum.ToString();

                  
                    // Gold reaches m_gold through its string form: 50 becomes "50" and int.Parse
                    // adds 50, but 50.5 becomes "50.5", which int.Parse rejects with an exception.
                    Account.getMe().m_gold += int.Parse(str1);

                    UI_ExchangeSuccess.ShowOrHide(true);
                    UI_ExchangeSuccess.getMe().RigisterCallback(url1, str1);
                }

            }
            if (jo["data"]["pifu"] != null)
            {
                string laizi = (string)jo["data"]["pifu"];
                if (laizi != null && laizi != string.Empty)
                {
                    // pifu is used twice: as the icon path suffix here, and parsed with int.Parse
                    // as the id passed to UnLockSkin.
                    string url1 = "ui_new/ui_new/duihuanma/" +laizi;
                    string str1 = "+1";

                    skinMgr.getMe().UnLockSkin(int.Parse(laizi));
                    UI_ExchangeSuccess.ShowOrHide(true);
                    UI_ExchangeSuccess.getMe().RigisterCallback(url1, str1);
                }
               

            }

            // These two calls run whenever data exists, even if neither gold nor pifu was present.
            ExchangeHandleMgr.getMe().Next();
            inviteOfinfo.getMe().send();
        }
        public void send(int num)
        {
            JObject o = new JObject();
            o.Add(new JProperty("type", m_e_type));
            o.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            o.Add(new JProperty("renshu", num.ToString()));
            sendData(o.ToString());
        }
    }
}
