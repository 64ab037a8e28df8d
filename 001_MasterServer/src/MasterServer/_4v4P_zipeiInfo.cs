/*
 * Holds the shared room-state path for the 4v4 waiting room. updateRoom stores the latest info in
 * ui_4v4pipeiMgr.m_roominfo and redraws ui_4v4Pipei. curRoomid reads the stored id back for
 * outgoing requests. handleRoomReply is the static error-or-update routine reused by seat change,
 * ready, kick and rename replies. This class's own handle only logs errors, while handleRoomReply
 * shows them to the player.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 等待房间信息：请求和服务器推送（座位、准备、房主、房名密码变化时）都是 data = 房间信息，
    /// 记到 ui_4v4pipeiMgr.m_roominfo 并刷新 ui_4v4Pipei
    /// </summary>
    class _4v4P_zipeiInfo : basePlayerMsg
    {
        static _4v4P_zipeiInfo g_stance = null;

        public _4v4P_zipeiInfo()
        {
            m_e_type = e_basePlayerMsg.e_4v4roominfo;
        }

        public static _4v4P_zipeiInfo getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4P_zipeiInfo();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            if (jo["error"] != null)
            {
                logMgr.log("_4v4P_zipeiInfo error : " + jo["error"].ToString());
                return;
            }
            if (jo["data"] != null)
                updateRoom(jo["data"].ToObject<_4v4RoomInfo>());
        }

        //房间变化的回复都走这里
        public void updateRoom(_4v4RoomInfo roomInfo)
        {
            // Stored even when the UI is closed, so curRoomid stays current for the next request.
            ui_4v4pipeiMgr.m_roominfo = roomInfo;
            ui_4v4Pipei ui = ui_4v4Pipei.getMe();
            if (ui != null)
                ui.UpdateroomUI(roomInfo);
        }

        //当前房间号
        public static string curRoomid()
        {
            // Returns an empty string until a room has been stored.
            return ui_4v4pipeiMgr.m_roominfo == null ? string.Empty : ui_4v4pipeiMgr.m_roominfo.id;
        }

        //错误提示 或 房间变化
        public static void handleRoomReply(JObject jo)
        {
            // Shows errors in the modal box, unlike handle above, which only logs them.
            string error = (string)jo["error"];
            if (error != null)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString(error);
                return;
            }
            if (jo["data"] != null)
                getMe().updateRoom(jo["data"].ToObject<_4v4RoomInfo>());
        }

        public virtual void send(string roomid)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", roomid));
            sendData(jo.ToString());
        }
    }
}
