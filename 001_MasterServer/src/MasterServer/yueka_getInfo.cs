/*
 * Requests info for the current player, sending playid and LoginServerMgr's m_loginid, and passes
 * the result back to LoginServerMgr. Without an errormsg, the reply's "data" is parsed again as
 * JSON text and its shengyuday value goes to ongetyuekaInfoOk as a string. Otherwise the error
 * text goes to ongetyuekaInfoError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yueka_getInfo : MasterServer.basePlayerMsg 
	{
		private static yueka_getInfo g_stance;

		public yueka_getInfo()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_yueka_getInfo;
		}
	
		public static yueka_getInfo getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yueka_getInfo();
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
				// "data" carries nested JSON as text, so it is parsed a second time; both data and
				// shengyuday must be present for the success path to complete.
				string objStr = jo["data"].ToString();
				JObject jobj = JObject.Parse(objStr);
				string shengyu = jobj["shengyuday"].ToString();
				LoginServerMgr.getMe().ongetyuekaInfoOk(shengyu);
			}
			else
			{
				logMgr.log("yueka info error  : " + errorMsg);
				LoginServerMgr.getMe().ongetyuekaInfoError(errorMsg);
			}
			// Always returns an empty string, and handle discards the return value anyway.
			return string.Empty;
		}
		
		/// <summary>
		/// Not called from handle; it reports a fixed network-failure text instead of the text it
		/// is given.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().ongetyuekaInfoError("网络连接失败！请检查网络！");
		}

		public void send()
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
			dataJson.Add(new JProperty("loginid", LoginServerMgr.getMe().m_loginid ));
			sendData(dataJson.ToString());
		}
		
	}
}
