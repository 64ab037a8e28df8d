/*
 * Sends a cdkey for redemption and passes the result to LoginServerMgr. On success it passes the
 * gold and pifu values from the reply to OnCDkeOk; otherwise it passes the error text to
 * OnCDkeyError. One lazily created instance is reached through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class duihuanmaCheck: basePlayerMsg
	{
		static duihuanmaCheck g_stance = null;
		
		public duihuanmaCheck()
		{
			m_e_type = e_basePlayerMsg.e_duihuanmacheck;
		}
		
		public static duihuanmaCheck getMe()
		{
			if (g_stance == null)
				g_stance = new duihuanmaCheck();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			
			
			ExecuteJosnOk(jo);
		}
		public string ExecuteJosnOk(JObject jo)
		{
			string strErrorCode = string.Empty;
			
			if (jo["errormsg"] != null)
			{
				strErrorCode = jo["errormsg"].ToString();
			}
			
			if (strErrorCode == string.Empty)
			{
				// Both values default to empty, so a reply that carries only gold still succeeds,
				// with pifu as an empty string.
				string  gold  = string.Empty;
				string  pifu  = string.Empty;
                if (jo["gold"] != null)
                {
                    gold = jo["gold"].ToString();
                }
			
				if (jo["pifu"] != null)
				{
                    pifu = jo["pifu"].ToString();
				}

                LoginServerMgr.getMe().OnCDkeOk (gold,pifu);
			}else{


                LoginServerMgr.getMe().OnCDkeyError(strErrorCode);
			}

			
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
            // Network-level failures get a fixed message instead of server text.
            LoginServerMgr.getMe().OnCDkeyError("兑换失败，请检查网络");

		}
		
		public void send(string cdkey)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type), 
									 new JProperty("playid",Account.getMe().getPlayId().ToString()),
                                     new JProperty("cdkey", cdkey)
                                     
			                         );
			sendData(jo.ToString());
		}
	}
}
