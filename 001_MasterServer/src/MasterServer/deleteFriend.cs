/*
 * Sends a request to remove another player from the friend list. When the reply carries data, the
 * handler logs it and asks updateFriendList to send a fresh request.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class deleteFriend: basePlayerMsg
	{
		static deleteFriend g_stance = null;
		
		public deleteFriend()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_delete;
		}
		
		public static deleteFriend getMe()
		{
			if (g_stance == null)
				g_stance = new deleteFriend();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			// A missing data key casts to null, and no refresh is sent.
			string data = (string)jo["data"];
			if (data != null)
			{
                logMgr.log(data);
                updateFriendList.getMe().send();
            }
		}
		public virtual void send(string data)
		{
			string otherid = data;
			JObject jo = new JObject(new JProperty("type",m_e_type),
			                         new JProperty("playid",Account.getMe().getPlayId().ToString()),
			                         new JProperty("otherid",otherid));
			sendData(jo.ToString());
		}
	}
}
