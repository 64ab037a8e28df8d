/*
 * Lets the room owner rename the current room and change its mima. Reply handling is passed to
 * _4v4P_zipeiInfo.handleRoomReply, so success stores the new room info and redraws the waiting UI.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 房主改房间名和密码：回复 data 为房间信息
    /// </summary>
    class _4v4ChangeSecret : basePlayerMsg
    {
        static _4v4ChangeSecret g_stance = null;

        public _4v4ChangeSecret()
        {
            m_e_type = e_basePlayerMsg.e_4v4changesecret;
        }

        public static _4v4ChangeSecret getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4ChangeSecret();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            _4v4P_zipeiInfo.handleRoomReply(jo);
        }

        public virtual void send(string roomname, string mima)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", _4v4P_zipeiInfo.curRoomid()),
                                     new JProperty("roomname", roomname),
                                     new JProperty("mima", mima));
            sendData(jo.ToString());
        }
    }
}
