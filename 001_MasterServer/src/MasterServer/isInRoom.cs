/*
 * Asks whether the player is in the room given by roomid and passes the answer to LoginServerMgr's
 * OnGetIsDaLuanDouRoom callbacks. The request holds the playid, the loginid and the roomid. On
 * success the have field is passed as raw text to OnGetIsDaLuanDouRoomOk. A server errormsg and a
 * transport error both call OnGetIsDaLuanDouRoomError with an empty string, so the callback cannot
 * tell the two failures apart.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class isInRoom : basePlayerMsg
    {
        static isInRoom g_stance = null;

        public isInRoom()
        {
            m_e_type = e_basePlayerMsg.e_isInRoom;
        }
        public static isInRoom getMe()
        {
            if (g_stance == null)
            {
                g_stance = new isInRoom();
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
                // have is forwarded unparsed, so interpreting its value is left entirely to the
                // callback.
                string have = jo["have"].ToString();
                LoginServerMgr.getMe().OnGetIsDaLuanDouRoomOk(have);

            }
            else
            {
                // The server's errormsg is not passed on here; the error callback always receives
                // an empty string.
                LoginServerMgr.getMe().OnGetIsDaLuanDouRoomError(string.Empty);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().OnGetIsDaLuanDouRoomError(string.Empty);
        }

        public void send(string roomid)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));

            sendata.Add(new JProperty("roomid", roomid));

            sendData(sendata.ToString());
        }
    }
}
