/*
 * Lazily created heartbeat. Once _4v4LSHLogin reports logged in, loop counts down by frame time.
 * When the countdown reaches zero, loop resets it to 30 and sends JSON with the message type and
 * this server's id. The countdown does not run before login, so the first beat goes out about 30
 * seconds after login.
 */
using Newtonsoft.Json.Linq;
namespace _4v4
{
    /// <summary>
    /// 4v4 房间服务器到 4v4 管理服务器的心跳：登录后每 30 秒发一次
    /// </summary>
    class _4v4LSHreat : _4v4LSBaseMsg
    {
        static _4v4LSHreat g_msgheart = null;
        float m_looptime = 30;
        public _4v4LSHreat()
        {
            m_e_type = e_baseMsg.e_basemsg_heart;
        }
        public static _4v4LSHreat getMe()
        {
            if (g_msgheart == null)
            {
                g_msgheart = new _4v4LSHreat();
            }
            return g_msgheart;
        }
        public override void handle(JObject jo)
        {
        }
        public override void loop()
        {
            if (!_4v4LSHLogin.getMe().m_islogin)
            {
                return;
            }
            // Relies on loop being called once per frame, since it subtracts Time.deltaTime.
            m_looptime -= UnityEngine.Time.deltaTime;
            if (m_looptime > 0)
            {
                return;
            }
            m_looptime = 30;
            send();
        }
        public virtual void send()
        {
            JObject jo = new JObject();
            jo.Add(new JProperty("type", m_e_type));
            jo.Add(new JProperty("id", CommonConstants.m_ServerId));
            sendData(jo.ToString());
        }
    }
}
