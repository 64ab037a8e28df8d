/*
 * Asks the server for a version string and gives the reply's v value to
 * LoginServerMgr.OnGetVersionOkEx. Before each request it calls CommonConstants.loadNet_Json.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class getVersion: basePlayerMsg
	{
		static getVersion g_stance = null;
		
		public getVersion()
		{
			m_e_type = e_basePlayerMsg.e_getVersion;
		}
		
		public static getVersion getMe()
		{
			if (g_stance == null)
				g_stance = new getVersion();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
            // If v is absent, the cast gives null, and null is passed on.
            string data       =   (string)jo["v"];
            LoginServerMgr.getMe().OnGetVersionOkEx(data);
		}
		public virtual void send()
		{
            CommonConstants.loadNet_Json();
            JObject jo = new JObject(new JProperty("type",m_e_type)
			);
			sendData(jo.ToString());
		}
	}
}
