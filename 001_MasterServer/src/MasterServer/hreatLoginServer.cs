/*
 * Sends a heartbeat from the room server to the login server while logged in. loop is called from
 * outside and counts m_looptime down by the frame's deltaTime.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 房间服务器到登录服务器的心跳：登录后每 30 秒发一次
    /// </summary>
    class hreatLoginServer : baseMsg
    {
        static hreatLoginServer g_msgheart = null;
        /// <summary>
        /// Seconds left until the next beat; it starts full, so the first beat comes only after 30
        /// seconds of logged-in loops.
        /// </summary>
        float m_looptime = 30;
        public hreatLoginServer()
        {
            m_e_type = e_baseMsg.e_basemsg_heart;
        }
        public static hreatLoginServer getMe()
        {
            if (g_msgheart == null)
            {
                g_msgheart = new hreatLoginServer();
            }
            return g_msgheart;
        }
        public override void handle(JObject jo)
        {
        }
        public override void loop()
        {
            // While logged out the countdown pauses rather than resetting, so a later login
            // resumes from the time that was left.
            if (!loginLoginServer.getMe().m_islogin)
            {
                return;
            }
            m_looptime -= UnityEngine.Time.deltaTime;
            if (m_looptime > 0)
            {
                return;
            }
            // Reset to a full 30 instead of adding 30, which drops the overshoot. With 0.02 s left
            // and a 0.05 s frame, the next beat comes 30 s later, not 29.97.
            m_looptime = 30;
            send();
        }
        public virtual void send()
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            // serverid is turned into a string by concatenation with "".
            posttext.Add(new JProperty("serverid", Singleton<ServerMgr>.getMe().m_ServerId + ""));
            sendData(posttext.ToString());
        }
    }
}
