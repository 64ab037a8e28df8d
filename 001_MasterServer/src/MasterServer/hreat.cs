/*
 * Sends an e_heart message with the playid and loginid, and reacts to one specific reply. Once
 * LoginServerMgr.isExit is set, handle ignores every reply. When a reply carries exactly the
 * errormsg text compared below, handle shows ui_messageBox2 with that text and registers
 * HeartCallBackFunc as the ok action. It then sets isExit, so the box is raised at most once, and
 * pressing ok ends in ExitGame on xj_GameManager.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class hreat : basePlayerMsg
    {
        static hreat g_stance = null;

        public hreat()
        {
            m_e_type = e_basePlayerMsg.e_heart;
        }

        void HeartCallBackFunc()
        {
            Singleton<xj_GameManager>.getMe().ExitGame();
        }

        public static hreat getMe()
        {
            if (g_stance == null)
            {
                g_stance = new hreat();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // This check comes first, so after the box has been raised, later replies are dropped,
            // including ones that carry the same error.
            if (LoginServerMgr.getMe().isExit)
                return;

            if (jo["errormsg"] != null)
            {

                string errormsg = jo["errormsg"].ToString();
                // Only an exact string match raises the box; any other errormsg, or a reply
                // without one, is ignored.
                if (errormsg == "账号在其他地方登录！")
                {
                    ui_messageBox2.ShowOrHide(true);
                    ui_messageBox2.getMe().setString(errormsg);
                    ui_messageBox2.getMe().setCallBackFunc_ok(HeartCallBackFunc);
                    LoginServerMgr.getMe().isExit = true;
                }

                return;
            }

        }

        public override void loop()
        {
        }

        public void send()
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));
            sendData(sendata.ToString());

        }
    }
}
