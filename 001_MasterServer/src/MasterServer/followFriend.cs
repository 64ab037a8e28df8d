/*
 * Sends a request to follow another player. The reply's data string picks one of four next steps:
 * for two values, show the mima input with a room kind of 0 or 1; for the other two, start
 * LoginServerMgr.pipei or enter a room by id. Any error text is shown in the prompt.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class followFriend: basePlayerMsg
	{
		static followFriend g_stance = null;
		
		public followFriend()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_follow;
		}
		
		public static followFriend getMe()
		{
			if (g_stance == null)
				g_stance = new followFriend();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			string data = (string)jo["data"];
			string err = (string)jo["error"];
            // id is used as the room or player id for the next step.
            string playid=(string)jo["id"];
			// There is no return after the error, so a reply with both error and data still goes
			// on to the data branch.
			if (err != null)
			{
                GameObject objectProptip = UIManager.getMe().GetProptip();
                objectProptip.GetComponent<ui_proptip>().settring(err);
			}
			if (data != null)
			{
                // Only these four exact strings do anything; any other data value is ignored.
                if (data=="mimayanzheng_fight")
                {
                    ui_Inputmima.ShowOrHide(true);
                    // The second argument, 0 here and 1 for the other mima case, tells the input
                    // which kind of room the id belongs to.
                    ui_Inputmima.getMe().SetRoomid(playid,0);

                }
                else if (data=="mimayanzheng_4v4")
                {
                    ui_Inputmima.ShowOrHide(true);
                    ui_Inputmima.getMe().SetRoomid(playid,1);
                }
                else if (data=="success_fight")
                {
                    LoginServerMgr.getMe().pipei();
                }
                else if (data == "success_4v4")
                {
                    _4v4EnterRoomById.getMe().send(playid);
                }
            }
		}
		public virtual void send(string otherid)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type),
			                         new JProperty("playid",Account.getMe().getPlayId().ToString()),
			                         new JProperty("otherid",otherid));
			sendData(jo.ToString());
		}
    }
}
