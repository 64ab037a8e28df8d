/*
 * Tells the server the player left the current waiting room. The reply is ignored, so nothing
 * local changes when it arrives.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 离开 4v4 等待房间（退出房间、连不上房间服务器），回复不处理
    /// </summary>
    class _4v4OutWaiting : basePlayerMsg
    {
        static _4v4OutWaiting g_stance = null;

        public _4v4OutWaiting()
        {
            m_e_type = e_basePlayerMsg.e_4v4outwaiting;
        }

        public static _4v4OutWaiting getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4OutWaiting();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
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
