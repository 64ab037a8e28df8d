/*
 * Performs the login for a device id and hands the resulting player profile to LoginServerMgr.
 * send builds a request with only the type, the devid and a platform label, without playid or
 * loginid. handle passes the reply to ExecuteJosnOk. On a missing or empty errormsg it reads the
 * profile fields, converts level, exp and gold to integers and calls onloginWeixinOk. A server
 * errormsg, like a transport error, ends in ExecuteJosnError, which logs and calls
 * onloginWeixinError with one fixed message.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    internal class speedLogin : basePlayerMsg
    {
        static speedLogin g_stance = null;

        public speedLogin()
        {
            m_e_type = e_basePlayerMsg.e_yx_speedlogin;
        }

        public static speedLogin getMe()
        {
            if (g_stance == null)
            {
                g_stance = new speedLogin();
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
                // Every key read from here down must be present on success, because a missing one
                // makes ToString throw on null before onloginWeixinOk is called.
                string playerId = jo["playerId"].ToString();
                string level = jo["level"].ToString();
                string exp = jo["exp"].ToString();
                string name_nick = jo["name"].ToString();
                string gold = jo["gold"].ToString();
                string loginid = jo["loginid"].ToString();
                string chuci = jo["chuci"].ToString();
                string touxiang = jo["touxiang"].ToString();
                string pifudata = jo["pifudata"].ToString();

                string tili = jo["tili"].ToString();
                string buy_tili = jo["buy_tili"].ToString();
                string LimitTili = jo["LimitTili"].ToString();
                // The score is read from the "_4v4score" key and passed on as text in the pvp
                // position.
                string pvp = jo["_4v4score"].ToString();

                logMgr.log("登陆成功~~~");

                // Argument order matters here. level, exp and gold are the only converted values,
                // so "12" becomes 12 and a non-numeric one throws FormatException. The loginid
                // comes after pvp, not next to playerId.
                LoginServerMgr.getMe().onloginWeixinOk(playerId,
                                                    name_nick,
                                                    Convert.ToInt32(level),
                                                    Convert.ToInt32(exp),
                                                    Convert.ToInt32(gold),
                                                    chuci,
                                                    tili,
                                                    buy_tili,
                                                    LimitTili,
                                                    pvp,
                                                    loginid,
                                                    pifudata);
            }
            else
            {
                // The server's errormsg is passed in, but ExecuteJosnError does not use its
                // argument, so the user sees the same fixed text as for a network failure.
                ExecuteJosnError(errormsg);
            }

            return string.Empty;

        }
        public void ExecuteJosnError(string jsonText)
        {
            logMgr.log("登陆失败~~~");
            LoginServerMgr.getMe().onloginWeixinError("登陆失败，请检查网络！");

        }

        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="devid"></param>
        public void send(string devid)
        {
            // Stays null on any platform other than Android and iPhone, and is then serialized as
            // a JSON null under "mobile".
            string mobile = null;
            if (Application.platform == RuntimePlatform.Android)
            {
                mobile = "Android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mobile = "ios";
            }


            JObject sendata = new JObject();
            sendata.Add(new JProperty("type", m_e_type));

            sendata.Add(new JProperty("devid", devid));
            sendata.Add(new JProperty("mobile", mobile));
            logMgr.log("链接登陆服务器：" + devid);
            sendData(sendata.ToString());
        }
    }
}
