/*
 * Sends a retry request for a room id and handles the reply. On success it connects the client to
 * the room server the reply names; otherwise it shows the server's error text in a message box. A
 * single lazily created instance is reached through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class _4v4zTryagain: basePlayerMsg
	{
		static _4v4zTryagain g_stance = null;

		public _4v4zTryagain()
		{
			m_e_type = e_basePlayerMsg.e_4v4tryagain;
		}

		public static _4v4zTryagain getMe()
		{
			if (g_stance == null)
				g_stance = new _4v4zTryagain();
			return g_stance;
		}

		public override void handle(JObject jo)
		{

			// This handler signals failure with an error key, not errormsg, and on success maps
			// the data object onto _4v4RoomInfo.
			if (jo["error"] == null)
			{
				_4v4RoomInfo roomInfo = jo["data"].ToObject<_4v4RoomInfo>();
				string zuoip = roomInfo.ip;
				int zuoport   = roomInfo.port;
				string  roomid = roomInfo.id;
				ui_netConnecting.setString("连接房间服务器中...", null);
				// The same ip and port are passed twice. Convert.ToInt32 throws if the room id
				// string is not numeric.
				p4v4ClientMgr.getMe().connect4V4Server(zuoip,zuoport,zuoip,zuoport,System.Convert.ToInt32(roomid));
			}
			else
			{
				string data = jo["error"].ToString();
				ui_messageBox2.getMe().setString(data);
			}
		}

		public virtual void send(string roomid)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type),new JProperty("playid",Account.getMe().getPlayId().ToString()),new JProperty("roomid",roomid));
			sendData(jo.ToString());
		}
	}
}
