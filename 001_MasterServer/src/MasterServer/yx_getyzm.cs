/*
 * Logs in with youxiang, mima and a device id, tagged with the client platform; the message type
 * used is e_loginaccmima. Without an errormsg, the player's profile is read from the reply's
 * top-level fields and passed to LoginServerMgr.OnYouxiangLoginOk. Level, exp and gold are
 * converted to int first. An errormsg goes to OnYouxiangLoginError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yx_getyzm : MasterServer.basePlayerMsg 
	{
		private static yx_getyzm g_stance;

		public yx_getyzm()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_loginaccmima;
		}
	
		public static yx_getyzm getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yx_getyzm();
			}
			return g_stance;
		}
		
		//服务器返回数据
		public override void handle(JObject jo)
		{
			ExecuteJosnOk(jo);
		}
		public string ExecuteJosnOk(JObject jo)
		{
			string errorMsg = string.Empty;
			if(jo["errormsg"]!=null)
			{
				errorMsg = jo["errormsg"].ToString();
			}
			Debug.Log(jo);
			if(errorMsg == string.Empty)
			{
				// Every key below must exist, since ToString is called on each lookup directly.
				string playid = jo["playid"].ToString();
				string level = jo["level"].ToString();
				string exp = jo["exp"].ToString();
				string name = jo["name"].ToString();
				string gold = jo["gold"].ToString();
				string loginId = jo["loginid"].ToString();
				string touxiang = jo["touxiang"].ToString();
				string skindata = jo["pifudata"].ToString();
				string chuci = jo["chuci"].ToString();
				string tili = jo["tili"].ToString();
				string buytili = jo["buy_tili"].ToString();
				// The reply key is "LimitTili" with this exact capitalisation; pifudata is passed
				// as the last argument, after _4v4score.
				string limittili = jo["LimitTili"].ToString();
				string _4v4score = jo["_4v4score"].ToString();
				
				
				logMgr.log("登陆成功~~~");
				// Convert.ToInt32 turns "12" into 12 but throws on empty or non-numeric text, so
				// these three fields must hold whole numbers.
				LoginServerMgr.getMe().OnYouxiangLoginOk(playid,loginId,name,System.Convert.ToInt32(level),
						System.Convert.ToInt32(exp),System.Convert.ToInt32(gold),chuci,tili,buytili,limittili,_4v4score,skindata);
			}
			else
			{
				LoginServerMgr.getMe().OnYouxiangLoginError(errorMsg);
			}
			return string.Empty;
		}

		/// <summary>
		/// Not called from handle; reports a fixed connection-failure text and logs the failure.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnYouxiangLoginError("连接失败！");
			logMgr.log("登陆失败~~~");
		}
		
		public void Send(string youxiang,string mima,string devid)
		{
			
			// Stays null on platforms other than Android and iPhone, so "mobile" is then sent as
			// JSON null.
			string clientType = null;
			if(Application.platform == RuntimePlatform.Android)
			{
				clientType = "Android";
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				clientType = "ios";
			}
			
			
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("youxiang", youxiang));
			dataJson.Add(new JProperty("mima", mima));
			dataJson.Add(new JProperty("devid", devid));
			dataJson.Add(new JProperty("mobile", clientType));
			sendData(dataJson.ToString());
		}
	}
}
