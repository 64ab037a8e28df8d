/*
 * Creates a 4v4 room. Once the server returns the room info, it connects through
 * _4v4EnterRoomById.enterRoom, the path shared with search and quick match. Errors show in the
 * modal message box and end handling.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 创建 4v4 房间：回复 data 为房间信息，进入房间
    /// </summary>
    class _4v4CreateRoom : basePlayerMsg
    {
        static _4v4CreateRoom g_stance = null;

        public _4v4CreateRoom()
        {
            m_e_type = e_basePlayerMsg.e_4v4createroom;
        }

        public static _4v4CreateRoom getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4CreateRoom();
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

        public virtual void send(string roomname, string touxiang, string mima)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomname", roomname),
                                     new JProperty("touxiang", touxiang));
            // Empty and null both leave the key out: "" sends no mima field, while "123" adds
            // {"mima":"123"}.
            if (mima != string.Empty && mima != null)
                jo.Add(new JProperty("mima", mima));
            sendData(jo.ToString());
        }
    }
}
