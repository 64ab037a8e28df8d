/*
 * Sends a notice that the player is leaving a 4v4 room with the given room id. handle reads data
 * and checks it for "exitSuccess" but changes no state either way.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class msg4v4PlayExit: basePlayerMsg
	{
		static msg4v4PlayExit g_stance = null;

		public msg4v4PlayExit()
		{
			m_e_type = e_basePlayerMsg.e_4v4playexit;
		}

		public static msg4v4PlayExit getMe()
		{
			if (g_stance == null)
				g_stance = new msg4v4PlayExit();
			return g_stance;
		}

		public override void handle(JObject jo)
		{
			string data = (string)jo["data"];
			if (data == "exitSuccess")
			{
            }
		}

		public virtual void send(string roomid)
		{
			// roomid is passed through as a string, unlike _4v4zTryagain, which parses its room id
			// to an int.
			JObject jo = new JObject(new JProperty("type",m_e_type),new JProperty("playid",Account.getMe().getPlayId().ToString()),new JProperty("roomid",roomid));
			sendData(jo.ToString());
		}
	}
}
