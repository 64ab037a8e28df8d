/*
 * Removes a player from the current room, and the same handler serves both sides. The removed
 * player sees otherid equal to their own id and leaves. Everyone else gets the normal room update
 * through handleRoomReply.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 房主踢人：回复 data 为房间信息；被踢的人收到 otherid 为自己，退出房间
    /// </summary>
    class _4v4Tiren : basePlayerMsg
    {
        static _4v4Tiren g_stance = null;

        public _4v4Tiren()
        {
            m_e_type = e_basePlayerMsg.e_4v4tiren;
        }

        public static _4v4Tiren getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4Tiren();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // Compared as strings with getPlayIdStr; when otherid is missing the cast gives null
            // and the normal update path runs.
            if ((string)jo["otherid"] == Account.getMe().getPlayIdStr())
            {
                ui_4v4Pipei ui = ui_4v4Pipei.getMe();
                // The exit is skipped if the waiting UI is gone, but the message box still shows.
                if (ui != null)
                    ui.onExitroom();
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("你被房主请出了房间");
                return;
            }
            _4v4P_zipeiInfo.handleRoomReply(jo);
        }

        public virtual void send(string otherid)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", _4v4P_zipeiInfo.curRoomid()),
                                     new JProperty("otherid", otherid));
            sendData(jo.ToString());
        }
    }
}
