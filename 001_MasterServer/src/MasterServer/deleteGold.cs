/*
 * Sends a gold amount, with the play id and login id, for the server to deduct. On the reply it
 * only logs a non-empty errormsg to the Unity console. No success callback follows.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class deleteGold: basePlayerMsg
	{
		static deleteGold g_stance = null;
		
		public deleteGold()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_deletegold;
		}
		
		public static deleteGold getMe()
		{
			if (g_stance == null)
				g_stance = new deleteGold();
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
				Debug.LogError("deleteGold error: " + strErrorCode);
			}
			
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
		}
		
		public void send(string gold)
		{
			// gold is forwarded exactly as the caller formatted it.
			JObject jo = new JObject(new JProperty("type",m_e_type),
			                         new JProperty("playid",Account.getMe().getPlayId().ToString()),
			                         new JProperty("loginid",LoginServerMgr.getMe().m_loginid),
			                         new JProperty("gold",gold)
			                         );
			sendData(jo.ToString());
		}
	}
}
