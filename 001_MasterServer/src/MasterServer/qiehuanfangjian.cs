/*
 * Requests a move of the player into another room and reports the result to LoginServerMgr. send
 * carries the playid, the loginid, the target room under roomId, and touxiang. On success
 * ExecuteJosnOk passes the returned roomid, MasterServerIp and MasterServerPort to
 * onChanageroomOk. A server errormsg is logged and passed to onChanageroomError, and a transport
 * error passes a fixed message to the same callback.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class qiehuanfangjian : basePlayerMsg
    {
        static qiehuanfangjian g_stance = null;
        public qiehuanfangjian()
        {
            m_e_type = e_basePlayerMsg.e_qiehuanRoom;
        }
        public static qiehuanfangjian getMe()
        {
            if (g_stance == null)
            {
                g_stance = new qiehuanfangjian();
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
                string roomid = jo["roomid"].ToString();
                // roomid, MasterServerIp and MasterServerPort must all be present on success. The
                // port is passed on as text with no conversion.
                LoginServerMgr.getMe().onChanageroomOk(roomid, jo["MasterServerIp"].ToString(), jo["MasterServerPort"].ToString());

            }
            else
            {
                logMgr.log("qiehuanfangjian error  : " + errormsg);
                LoginServerMgr.getMe().onChanageroomError(errormsg);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().onChanageroomError("网络无法连接，请检查网络");

        }

        public void send(string myroomId, string touxiang)
        {

            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));

            // The request key is roomId, while the reply is read from roomid. JObject key lookup
            // is case-sensitive, so these are two distinct keys and must not be merged when
            // editing either side.
            sendata.Add(new JProperty("roomId", myroomId));
            sendata.Add(new JProperty("touxiang", touxiang));
            sendData(sendata.ToString());
        }
    }
}
