/*
 * Sends a request of type e_yanzheng carrying only the youxiang value, with no playid or loginid,
 * and reports the outcome to LoginServerMgr. When errormsg is missing or empty, OnGetyanzhenmaOk
 * is called with a fixed message. A server error passes its errormsg to OnGetyanzhenmaError.
 * ExecuteJosnError passes a fixed network message to that same error callback.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class getyanzhengma : basePlayerMsg
    {
        static getyanzhengma g_stance = null;
        public getyanzhengma()
        {
            m_e_type = e_basePlayerMsg.e_yanzheng;
        }
        public static getyanzhengma getMe()
        {
            if (g_stance == null)
            {
                g_stance = new getyanzhengma();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            ExecuteJosnOk(jo);
        }

        public string ExecuteJosnOk(JObject jo)
        {

            string errormsg = string.Empty;
            if (jo["errormsg"] != null)
            {
                errormsg = jo["errormsg"].ToString();
            }
            if (errormsg == string.Empty)
            {
                // The success text is fixed here, and no other field of the reply is read.
                LoginServerMgr.getMe().OnGetyanzhenmaOk("验证码发送成功，请查看邮箱");

            }
            else
            {
                LoginServerMgr.getMe().OnGetyanzhenmaError(errormsg);
            }

            return string.Empty;

        }

        public void ExecuteJosnError(string jsonText)
        {
            LoginServerMgr.getMe().OnGetyanzhenmaError("网络错误，请检查网络");
        }

        public void send(string youxiang)
        {
            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));
            sendata.Add(new JProperty("youxiang", youxiang));
            sendData(sendata.ToString());
        }

    }
}
