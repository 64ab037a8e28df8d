/*
 * Sends a _pipei request with the play id, login id, and an optional room id and touxiang.
 * ExecuteJosnOk parses the reply and passes the room id and server ip and port to
 * LoginServerMgr.onPipeiOk. An errormsg that is not empty is logged and sent to onPipeiError
 * instead. One lazily created instance serves every call through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class _pipei: basePlayerMsg
	{
		static _pipei g_stance = null;
		
		public _pipei()
		{
			m_e_type = e_basePlayerMsg.e_pipei;
		}
		
		public static _pipei getMe()
		{
			if (g_stance == null)
				g_stance = new _pipei();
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
				// A success reply must hold roomid, MasterServerIp and MasterServerPort; a missing
				// one throws on ToString.
				string roomId = jo["roomid"].ToString();
				LoginServerMgr.getMe().onPipeiOk (roomId, jo ["MasterServerIp"].ToString (),jo ["MasterServerPort"].ToString ());
				
			}
			else
			{
				logMgr.log("http_pipei error  : "+strErrorCode);
				LoginServerMgr.getMe().onPipeiError(strErrorCode);
			}
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().onPipeiError(jsonText);
		}
		
		/// <summary>
		/// Both parameters default to empty strings, so the roomId and touxiang keys are always
		/// present in the request, possibly with empty values.
		/// </summary>
		public void send(string roomId="",string touxiang="")
		{
			JObject jo = new JObject(new JProperty("type",m_e_type), 
									 new JProperty("playid",Account.getMe().getPlayId().ToString()),
                                     new JProperty("loginid",LoginServerMgr.getMe().m_loginid),
                                     new JProperty("roomId", roomId),
                                     new JProperty("touxiang", touxiang)
			                         );
			sendData(jo.ToString());
		}
	}
}
