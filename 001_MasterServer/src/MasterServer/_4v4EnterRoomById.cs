/*
 * Enters a 4v4 room by roomid and owns enterRoom, the single place where room info is cached in
 * ui_4v4pipeiMgr.m_roominfo and the room-server connection starts. Create, search and quick-match
 * replies all call enterRoom. A string in data means the room wants a mima, so the input dialog
 * opens instead.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 按房间号进 4v4 房间：回复 data 为房间信息则连接 4v4 房间服务器；data 为 "mimayanzheng_4v4" 则要密码
    /// </summary>
    class _4v4EnterRoomById : basePlayerMsg
    {
        static _4v4EnterRoomById g_stance = null;

        public _4v4EnterRoomById()
        {
            m_e_type = e_basePlayerMsg.e_4v4enterroom;
        }

        public static _4v4EnterRoomById getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4EnterRoomById();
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
            JToken data = jo["data"];
            if (data == null)
                return;
            // Only the token type is checked, not the string's content, so any string data opens
            // the mima dialog.
            if (data.Type == JTokenType.String)
            {
                //有密码
                ui_Inputmima.ShowOrHide(true);
                // The room id is taken from the reply's top-level id key, not from data.
                ui_Inputmima.getMe().SetRoomid(jo["id"].ToString(), 1);
                return;
            }
            enterRoom(data.ToObject<_4v4RoomInfo>());
        }

        //记下房间 连接4v4房间服务器（创建 快速匹配 搜索 进入 共用）
        public void enterRoom(_4v4RoomInfo roomInfo)
        {
            // Cached before connecting, so curRoomid already returns this room's id for requests
            // sent while the connection is being made.
            ui_4v4pipeiMgr.m_roominfo = roomInfo;
            ui_netConnecting.setString("连接房间服务器中...", null);
            // The same ip and port are passed twice. id is a string, converted here: "1024"
            // becomes 1024, and a non-numeric id makes Convert.ToInt32 throw.
            p4v4ClientMgr.getMe().connect4V4Server(roomInfo.ip, roomInfo.port, roomInfo.ip, roomInfo.port, System.Convert.ToInt32(roomInfo.id));
        }

        public virtual void send(string roomid)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", roomid),
                                     new JProperty("touxiang", Account.getMe().m_touxiang));
            sendData(jo.ToString());
        }
    }
}
