/*
 * Sends chat text for the current room and shows each relayed message in ui_4v4Pipei. Error
 * replies are only logged.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 等待房间聊天：服务器转发给房间里所有人 {name, content}
    /// </summary>
    class _4v4RoomChat : basePlayerMsg
    {
        static _4v4RoomChat g_stance = null;

        public _4v4RoomChat()
        {
            m_e_type = e_basePlayerMsg.e_4v4roomchat;
        }

        public static _4v4RoomChat getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4RoomChat();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            if (jo["error"] != null)
            {
                logMgr.log("_4v4RoomChat error : " + jo["error"].ToString());
                return;
            }
            // Messages that arrive while the waiting UI is closed are dropped, not queued.
            ui_4v4Pipei ui = ui_4v4Pipei.getMe();
            if (ui != null)
                ui.AddChat(jo["name"].ToString(), jo["content"].ToString());
        }

        public virtual void send(string name, string content)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", _4v4P_zipeiInfo.curRoomid()),
                                     new JProperty("name", name),
                                     new JProperty("content", content));
            sendData(jo.ToString());
        }
    }
}
