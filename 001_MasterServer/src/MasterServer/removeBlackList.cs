/*
 * Asks the server to take the player given as otherid off the current player's blacklist. On a
 * reply without an "error" field, it logs the data text and calls updateFriendList.send to refresh
 * the friend list; an error is only logged.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class removeBlackList : MasterServer.basePlayerMsg 
	{
		private static removeBlackList g_stance;

		public removeBlackList()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_basemsg_removeBlack;
		}
	
		public static removeBlackList getMe()
		{
			if(g_stance == null)
			{
				g_stance = new removeBlackList();
			}
			return g_stance;
		}
		
		//服务器返回数据
		public override void handle(JObject jo)
		{
			// The string casts give null for missing keys instead of throwing; this handler checks
			// "error", not the "errormsg" key used by other handlers.
			string result = (string)jo["data"];
			string error = (string)jo["error"];
			if(error != null)
			{
				logMgr.log(error);
			}
			else
			{
				logMgr.log(result);
				MasterServer.updateFriendList.getMe().send();
			}
		}
		
		/// <summary>
		/// data is the other player's id and is sent unchanged as otherid next to this player's
		/// playid.
		/// </summary>
		public virtual void send( string data)
		{
				
			string otherid = data;
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
			dataJson.Add(new JProperty("otherid", otherid));
			sendData(dataJson.ToString());
		}
		
	}
}
