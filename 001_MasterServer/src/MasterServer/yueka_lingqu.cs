/*
 * Claims a reward for the current player, sending playid and m_loginid. On a reply without
 * errormsg it passes the top-level "addgold" value, as text, to OnyuekalingquOk. Otherwise the
 * error text goes to OnyuekalingquError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yueka_lingqu : MasterServer.basePlayerMsg 
	{
		private static yueka_lingqu g_stance;

		public yueka_lingqu()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_yueka_lingqu;
		}
	
		public static yueka_lingqu getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yueka_lingqu();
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
				// addgold is read from the top level of the reply, not from a nested data object,
				// and must be present.
				string jinbi = jo["addgold"].ToString();
				LoginServerMgr.getMe().OnyuekalingquOk(jinbi);
			}
			else
			{
				logMgr.log("yuekagetinfo error  : " + errorMsg);
				LoginServerMgr.getMe().OnyuekalingquError(errorMsg);
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Unlike yueka_getInfo, this forwards the given text itself as the error.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnyuekalingquError(jsonText);
		}

		public void send()
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
			dataJson.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid));
			sendData(dataJson.ToString());
		}
		
	}
}
