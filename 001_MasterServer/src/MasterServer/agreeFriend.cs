/*
 * Sends acceptance of a friend request, with the other player's id, level and name. On a reply
 * with data it shows that text in the prompt and refreshes the friend list. An error reply is only
 * logged to the Unity console.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class agreeFriend: basePlayerMsg
	{
		static agreeFriend g_stance = null;
		
		public agreeFriend()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_agree;
		}
		
		public static agreeFriend getMe()
		{
			if (g_stance == null)
				g_stance = new agreeFriend();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			string data = (string)jo["data"];
            string err = (string)jo["error"];
            // The error check comes first, so a reply with both keys shows no prompt and does not
            // refresh.
            if (err != null) {
                Debug.Log("err: "+err);
                return;
            }
			if (data != null)
			{
                logMgr.log(data);
                GameObject objectProptip = UIManager.getMe().GetProptip();
                objectProptip.GetComponent<ui_proptip>().settring(data);
                updateFriendList.getMe().send();
            }
		}
		
		public virtual void send(string id,int level,string name)
		{
			// Here the level is added as a number, not as text.
			JObject jo = new JObject(new JProperty("type",m_e_type),
			                         new JProperty("playid",Account.getMe().getPlayId().ToString()),
			                         new JProperty("otherid",id), 
                                     new JProperty("level",level), 
                                     new JProperty("name",name));
			sendData(jo.ToString());
		}
	}
}
