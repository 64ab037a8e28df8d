/*
 * Fetches the room list and hands it to LoginServerMgr, with a request that carries only the
 * message type and playid. ExecuteJosnOk treats a missing or empty errormsg as success and passes
 * the whole reply to onRoomListOk, both as JSON text and as the JObject itself. Otherwise it logs
 * the error and calls onRoomListError with the server's text. A transport failure reported through
 * ExecuteJosnError gives onRoomListError a fixed message instead.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class getroomlist : basePlayerMsg
    {
        static getroomlist g_stance = null;
        public getroomlist()
        {
            m_e_type = e_basePlayerMsg.e_getroomlist;
        }
        public static getroomlist getMe()
        {
            if (g_stance == null)
            {
                g_stance = new getroomlist();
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
                // The callback receives the same reply twice, once serialized and once as the
                // parsed object, so it can use either form.
                LoginServerMgr.getMe().onRoomListOk(jo.ToString(), jo);

            }
            else
            {
                logMgr.log("httpRoomList_newroom error  : " + errormsg);
                LoginServerMgr.getMe().onRoomListError(errormsg);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().onRoomListError("刷新失败，请检查网络！");

        }

        public void send()
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(sendata.ToString());
        }
    }
}
