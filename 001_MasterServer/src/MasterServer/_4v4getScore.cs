/*
 * Fetches the player's 4v4 ladder score and stores it in Account's m_4v4LadderScore. Errors are
 * only logged.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 取 4v4 天梯分：回复 _4v4score（同登录回复的字段）
    /// </summary>
    class _4v4getScore : basePlayerMsg
    {
        static _4v4getScore g_stance = null;

        public _4v4getScore()
        {
            m_e_type = e_basePlayerMsg.e_4v4getscore;
        }

        public static _4v4getScore getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4getScore();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // This reply marks failure with errormsg, not the error key the other 4v4 replies use.
            if (jo["errormsg"] != null)
            {
                logMgr.log("_4v4getScore error : " + jo["errormsg"].ToString());
                return;
            }
            // The value is parsed from its string form, so both 1200 and "1200" give 1200; a
            // non-numeric value throws.
            Account.getMe().m_4v4LadderScore = System.Convert.ToInt32(jo["_4v4score"].ToString());
        }

        public virtual void send()
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(jo.ToString());
        }
    }
}
