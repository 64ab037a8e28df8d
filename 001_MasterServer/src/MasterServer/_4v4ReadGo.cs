/*
 * Toggles the player's ready state in the current room. The same request serves both ready and
 * unready, and the reply goes through handleRoomReply to refresh the stored room.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 准备 / 取消准备：回复 data 为房间信息
    /// </summary>
    class _4v4ReadGo : basePlayerMsg
    {
        static _4v4ReadGo g_stance = null;

        public _4v4ReadGo()
        {
            m_e_type = e_basePlayerMsg.e_4v4readgo;
        }

        public static _4v4ReadGo getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4ReadGo();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            _4v4P_zipeiInfo.handleRoomReply(jo);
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
