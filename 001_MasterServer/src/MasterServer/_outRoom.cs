/*
 * Builds and sends a room-leaving request of type e_outRoom through one lazily created shared
 * instance. The request carries the player's playid and the loginid held by LoginServerMgr.
 * Replies reach handle, which forwards them to ExecuteJosnOk; that method reads nothing from the
 * reply and returns an empty string.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class _outRoom : basePlayerMsg
    {
        static _outRoom g_stance = null;
        public _outRoom()
        {
            m_e_type = e_basePlayerMsg.e_outRoom;
        }
        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static _outRoom getMe()
        {
            if (g_stance == null)
            {
                g_stance = new _outRoom();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }

        public string ExecuteJosnOk(JObject jo)
        {

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {

        }

        /// <summary>
        /// 发送
        /// </summary>
        public void send()
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendata.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));

            sendData(sendata.ToString());
        }
    }
}
