/*
 * Logs a given play id into the player list over the websocket. On a reply whose data is exactly
 * "success", it logs the result and asks for the friend list. Any other reply only logs the other
 * message.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class loginplayermsg: basePlayerMsg
	{
		static loginplayermsg g_msglogin = null;

		public  loginplayermsg()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_login;		
		}

		public static loginplayermsg getMe()
		{
			if (g_msglogin == null)
				g_msglogin = new loginplayermsg();
			return g_msglogin;
		}

		public override void handle(JObject jo)
		{
			string data  = (string)jo["data"];
            // The comparison is exact, so a missing data value, which is null, counts as failure.
            if (data == "success")
            {
                logMgr.log( "登陆玩家列表成功！");
                updateFriendList.getMe().send();
            }
            else
            {
                logMgr.log( "登陆玩家列表失败！");
            }
		}
		public virtual void send(string data)
		{
            
            // The play id comes from the caller, not from Account.
            string playid = data;
			JObject jo = new JObject(new JProperty("type",m_e_type),
						new JProperty("playid",playid)
						);
			logMgr.log("websocket login"+jo.ToString());
			sendData(jo.ToString());
		}
	}
}
