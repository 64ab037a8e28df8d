/*
 * Asks the server for a room by roomid and mima, then reports the result to LoginServerMgr. send
 * builds the JSON request, and the reply goes from handle to ExecuteJosnOk. A missing or empty
 * errormsg counts as success: the room's name, id, master address, player count and touxiang go to
 * onfindRoomOk. Otherwise the server's text goes to onfindRoomError. ExecuteJosnError passes a
 * fixed message to that same error callback.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class findRoom : basePlayerMsg
    {
        static findRoom g_stance = null;
        public findRoom()
        {
            m_e_type = e_basePlayerMsg.e_findRoom;
        }
        public static findRoom getMe()
        {
            if (g_stance == null)
            {
                g_stance = new findRoom();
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
            // On success every key read below must be present, because a missing key makes the
            // indexer return null and the ToString call throw before onfindRoomOk runs.
            if (errormsg == string.Empty)
            {
                string roomname = jo["roomname"].ToString();
                string roomid = jo["roomid"].ToString();
                string MasterIp = jo["MasterIp"].ToString();
                string MasterPort = jo["MasterPort"].ToString();
                string playsize = jo["playsize"].ToString();
                string touxiang = jo["touxiang"].ToString();


                // playsize arrives as text and is converted here, so "4" becomes 4, while a
                // non-numeric value such as "4a" makes Convert.ToInt32 throw FormatException.
                LoginServerMgr.getMe().onfindRoomOk(roomname, roomid, MasterIp, MasterPort, Convert.ToInt32(playsize), touxiang);
            }
            else
            {
                logMgr.log("httpFindRoom error  : " + errormsg);
                LoginServerMgr.getMe().onfindRoomError(errormsg);
            }
            return string.Empty;
        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().onfindRoomError("搜索失败，请检查网络！");

        }

        public void send(string ip = "", string data = null, string mima = null)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));

            // The data argument is what the server receives under the "roomid" key.
            sendata.Add(new JProperty("roomid", data));
            sendata.Add(new JProperty("mima", mima));

            sendData(sendata.ToString());
        }
    }
}
