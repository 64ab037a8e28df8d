/*
 * Requests a move to seat pos in the given room. The reply goes through
 * _4v4P_zipeiInfo.handleRoomReply, the same error-or-update path used by ready, kick and rename.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 等待房间换座位（空座位上的按钮）：回复 data 为房间信息
    /// </summary>
    class _4v4ChanageOwer : basePlayerMsg
    {
        static _4v4ChanageOwer g_stance = null;

        public _4v4ChanageOwer()
        {
            m_e_type = e_basePlayerMsg.e_4v4changeower;
        }

        public static _4v4ChanageOwer getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4ChanageOwer();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            _4v4P_zipeiInfo.handleRoomReply(jo);
        }

        /// <summary>
        /// Unlike most room actions, the roomid comes from the caller instead of curRoomid; pos is
        /// sent as a JSON integer, 0-3 and 4-7 by the seat layout in _4v4PipeiMsg.
        /// </summary>
        public virtual void send(int pos, string roomid)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomid", roomid),
                                     new JProperty("pos", pos));
            sendData(jo.ToString());
        }
    }
}
