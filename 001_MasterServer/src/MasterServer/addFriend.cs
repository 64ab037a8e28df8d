/*
 * Handles friend traffic in both directions. send asks to add another player. handle either shows
 * the server's error or a notice in the prompt, or, when neither is present, treats the message as
 * an incoming request and shows it in the invite box. The invite box is given agree as its
 * callback, which forwards the requester's id, level and name to agreeFriend.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class addFriend: basePlayerMsg
	{
		static addFriend g_stance = null;
		
		public addFriend()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_add;
		}
		
		public static addFriend getMe()
		{
			if (g_stance == null)
				g_stance = new addFriend();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			// Each field is read with an explicit string cast, which yields null for a missing
			// key.
			string talkID		=	(string)jo["myid"];
			string data         =   (string)jo["data"];
			string name         =   (string)jo["name"];
			string err			=	(string)jo["error"];
			string level		=   (string)jo["level"];
            // An error takes priority: it is shown and the method returns before data is checked.
            if (err != null) {
                logMgr.log(err);
                GameObject objectProptip2 = UIManager.getMe().GetProptip();
                objectProptip2.GetComponent<ui_proptip>().settring(err);
                return;
            }

			if (data != null)
			{
                logMgr.log(data);
                GameObject objectProptip = UIManager.getMe().GetProptip();
                objectProptip.GetComponent<ui_proptip>().settring(data);

            }
			else
			{
                // With no data, the message is taken as a request. If the invite UI does not
                // exist, the request is dropped.
                GameObject inventUI = UIManager.getMe().GetInvent();
                if (inventUI == null)
                    return;
				ui_inventMessageBox inventBox = inventUI.GetComponent<ui_inventMessageBox>();
				inventBox.setString(name, "请求添加你为好友");
				inventBox.setFriendCallBack(new OnFriendBtnback(this.agree),talkID,level,name);
			}
		}

		/// <summary>
		/// All three values must be non-null. int.Parse throws if level is not numeric, for example
		/// "abc".
		/// </summary>
		public void agree(string id, string level, string name)
		{
			if (id != null && name != null && level != null)
				agreeFriend.getMe().send(id, int.Parse(level), name);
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
