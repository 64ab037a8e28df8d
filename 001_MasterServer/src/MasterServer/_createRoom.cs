/*
 * Builds a create-room request from a room name, touxiang, an optional mima and a player limit,
 * and sends it over the player websocket. The reply is handled by ExecuteJosnOk, which hands the
 * room id and server address to the login server manager on success, or logs and forwards the
 * error text. The login id is read from LoginServerMgr, so it must be set before send is called.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class _createRoom: basePlayerMsg
	{
		static _createRoom g_stance = null;
		
		public _createRoom()
		{
			m_e_type = e_basePlayerMsg.e_createRoom;
		}
		
		public static _createRoom getMe()
		{
			if (g_stance == null)
				g_stance = new _createRoom();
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
			
			// On success, roomid, MasterServerIp and MasterServerPort must all be present. A
			// missing key makes the indexer return null, and ToString then throws.
			if (strErrorCode == string.Empty)
			{
				string strContent = jo["roomid"].ToString();
				string masterip = jo["MasterServerIp"].ToString();
				string masterport = jo ["MasterServerPort"].ToString ();

				LoginServerMgr.getMe().oncreateRoomOk(strContent,masterip,masterport);
			}
			else
			{
				logMgr.log("httppcraeteRoom error  : "+strErrorCode);
				LoginServerMgr.getMe().oncreateRoomError(strErrorCode);
			}
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().oncreateRoomError(jsonText);
		}
		
		/// <summary>
		/// maxplaysize is sent as text, so 4 goes out as "4".
		/// </summary>
		public void send(string roomname,string touxiang,string mima,int maxplaysize)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type), 
									 new JProperty("playid",Account.getMe().getPlayId().ToString()),
                                     new JProperty("roomname",roomname),
                                     new JProperty("touxiang",touxiang),
                                     new JProperty("loginid",LoginServerMgr.getMe().m_loginid),
                                     new JProperty("maxplaysize",maxplaysize.ToString())
			                         );
			// mima is added only when it is neither null nor empty, so the server gets no mima key
			// at all in those cases.
			if (mima != string.Empty && mima != null)
			jo.Add(new JProperty("mima",mima));
			sendData(jo.ToString());
		}
	}
}
