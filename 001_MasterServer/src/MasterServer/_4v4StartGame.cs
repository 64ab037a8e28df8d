/*
 * Starts a 4v4 match in two steps. The login server checks the room first, and only its data reply
 * triggers M4v4ClientMsgGameStart.Send to the room server. An error reply ends at the modal
 * message box, and the room server is never told.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 房主开始 4v4：登录服务器同意（都准备好了）后通知 4v4 房间服务器 GameStart
    /// </summary>
    class _4v4StartGame : basePlayerMsg
    {
        static _4v4StartGame g_stance = null;

        public _4v4StartGame()
        {
            m_e_type = e_basePlayerMsg.e_4v4startgame;
        }

        public static _4v4StartGame getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4StartGame();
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
                M4v4ClientMsgGameStart.getMe().Send();
        }

        public virtual void send()
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", _4v4P_zipeiInfo.curRoomid()));
            sendData(jo.ToString());
        }
    }
}
