/*
 * Quick-joins a 4v4 room: the request carries only playid and touxiang, and the room the server
 * picks is entered through _4v4EnterRoomById.enterRoom. Errors go to the modal message box.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 快速进入：回复 data 为房间信息，进入房间
    /// </summary>
    class _4v4Pipei : basePlayerMsg
    {
        static _4v4Pipei g_stance = null;

        public _4v4Pipei()
        {
            m_e_type = e_basePlayerMsg.e_4v4pipei;
        }

        public static _4v4Pipei getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4Pipei();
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
            // Without error or data the reply is ignored and no connection starts.
            if (jo["data"] != null)
                _4v4EnterRoomById.getMe().enterRoom(jo["data"].ToObject<_4v4RoomInfo>());
        }

        public virtual void send()
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("touxiang", Account.getMe().m_touxiang));
            sendData(jo.ToString());
        }
    }
}
