/*
 * Asks whether the account acc is bound for the given playid and reports the answer to
 * LoginServerMgr as the text "true" or "false".
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yx_isbang : MasterServer.basePlayerMsg 
	{
		private static yx_isbang g_stance;

		public yx_isbang()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_yx_isbang;
		}
	
		public static yx_isbang getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yx_isbang();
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
			if(errorMsg == string.Empty)
			{
				string isBind = jo["bangding"].ToString();
				// Only "0" maps to "false"; any other value, such as "1" or "2", maps to "true".
				if(isBind == "0")
				{
					isBind = "false";
				}
				else
				{
					isBind = "true";
				}
				LoginServerMgr.getMe().OnIsbangdingOk(isBind);
			}
			else
			{
				// A server error reports "true" through OnIsbangdingError, not the error text.
				LoginServerMgr.getMe().OnIsbangdingError("true");
			}
			return string.Empty;
		}

		/// <summary>
		/// Not called from handle; like the server-error branch, it reports "true".
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnIsbangdingError("true");
		}
		public void Send(string acc,string playid)
		{
			
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("acc", acc));
			dataJson.Add(new JProperty("playid",playid));
			
			sendData(dataJson.ToString());
		}
	}
}
