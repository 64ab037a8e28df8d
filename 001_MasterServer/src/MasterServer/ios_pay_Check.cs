/*
 * Submits a payment record for checking and reports the verdict to LoginServerMgr. send carries
 * the playid, the loginid, the caller's paydata and buytype as text. A reply with no errormsg or
 * an empty one passes its info field to payyanzhengok; otherwise the errormsg goes to
 * payyanzhengerror. ExecuteJosnError does nothing, so a transport failure leads to no callback
 * from this class.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class ios_pay_Check : basePlayerMsg
    {
        static ios_pay_Check g_stance = null;

        public ios_pay_Check()
        {
            m_e_type = e_basePlayerMsg.e_iospay;
        }

        public static ios_pay_Check getMe()
        {
            if (g_stance == null)
            {
                g_stance = new ios_pay_Check();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }

        public string ExecuteJosnOk(JObject jo)
        {
            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {

                errormsg = jo["errormsg"].ToString();

            }
            if (errormsg == string.Empty)
            {
                // info must be present on success, because a missing key throws before
                // payyanzhengok is called.
                string info = jo["info"].ToString();
                LoginServerMgr.getMe().payyanzhengok(info);
            }
            else
            {
                LoginServerMgr.getMe().payyanzhengerror(errormsg);
            }

            return string.Empty;
        }

        public void ExecuteJosnError(string jsonText)
        {
        }


        public void send(string paydata, int buytype)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));
            sendata.Add(new JProperty("paydata", paydata));
            // buytype is sent as a string, so 3 goes out as "3".
            sendata.Add(new JProperty("buytype", buytype.ToString()));
            sendData(sendata.ToString());
        }
    }
}
