/*
 * Sends a request naming another player, with a level and a name, to be put on the black list.
 * When the reply carries data, the handler logs it and asks updateFriendList to refresh. One
 * lazily created instance is reached through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class addBlackList: basePlayerMsg
	{
		static addBlackList g_stance = null;
		
		public addBlackList()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_addBlack;
		}
		
		public static addBlackList getMe()
		{
			if (g_stance == null)
				g_stance = new addBlackList();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			// The explicit string cast yields null when data is absent, and then nothing is logged
			// or refreshed.
			string data = (string)jo["data"];
			if (data != null)
			{
                logMgr.log(data);
                updateFriendList.getMe().send();
            }
		}
		public virtual void send(string data,int level,string name)
		{
			string otherId = data;
			// Here the level is sent as a string, while agreeFriend sends it as a number.
			JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()), 
                                     new JProperty("otherid", otherId),
                                     new JProperty("level", level.ToString()),
                                     new JProperty("name", name));
			sendData(jo.ToString());
		}
	}
}
