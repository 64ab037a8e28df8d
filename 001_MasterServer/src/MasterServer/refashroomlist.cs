/*
 * Sends an e_refashroomlist request with the playid and loginid. ExecuteJosnOk reads only
 * errormsg: a non-empty one is logged, and a missing or empty one leads to no action. It returns
 * an empty string in both cases. This class makes no LoginServerMgr callback, and its
 * ExecuteJosnError does nothing.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class refashroomlist : basePlayerMsg
    {
        static refashroomlist g_stance = null;
        public refashroomlist()
        {
            m_e_type = e_basePlayerMsg.e_refashroomlist;
        }
        public static refashroomlist getMe()
        {
            if (g_stance == null)
            {
                g_stance = new refashroomlist();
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

            }
            else
            {
                // This log prefix is the same text getroomlist uses, so log lines from the two
                // requests look alike.
                logMgr.log("httpRoomList_newroom error  : " + errormsg);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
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
