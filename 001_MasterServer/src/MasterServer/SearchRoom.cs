/*
 * Asks for one 4v4 room by roomid and mima. On success it enters the room through
 * _4v4EnterRoomById.enterRoom, the path also used by create and quick match. Errors go to the
 * modal message box and stop handling.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 按房间号和密码找 4v4 房间（搜索、输入密码、接受好友邀请）：回复 data 为房间信息，进入房间
    /// </summary>
    class SearchRoom : basePlayerMsg
    {
        static SearchRoom g_stance = null;

        public SearchRoom()
        {
            m_e_type = e_basePlayerMsg.e_4v4searchroom;
        }

        public static SearchRoom getMe()
        {
            if (g_stance == null)
                g_stance = new SearchRoom();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            string error = (string)jo["error"];
            if (error != null)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString(error);
                return;
            }
            if (jo["data"] != null)
                _4v4EnterRoomById.getMe().enterRoom(jo["data"].ToObject<_4v4RoomInfo>());
        }

        public virtual void send(string roomid, string mima)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", roomid),
                                     new JProperty("mima", mima ?? string.Empty),
                                     new JProperty("touxiang", Account.getMe().m_touxiang));
            sendData(jo.ToString());
        }
    }
}
