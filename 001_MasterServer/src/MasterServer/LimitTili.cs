/*
 * Reports to the server whether the player shared or watched an ad, and acts on the server's
 * reply. `send` packs the two flags with the message type and player id. `handle` shows any
 * errormsg text in a message box and stops there. Otherwise a data value of "sharesuccess" or
 * "guanggaosuccess" triggers a follow-up request through the addGold or addTili singleton.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class LimitTili : MasterServer.basePlayerMsg 
	{
		/// <summary>
		/// Created on the first getMe call; playermsgMgr registers this same instance under its
		/// m_e_type.
		/// </summary>
		private static LimitTili g_stance;

		public LimitTili()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_basemsg_limitTili;
		}
	
		public static LimitTili getMe()
		{
			if(g_stance == null)
			{
				g_stance = new LimitTili();
			}
			return g_stance;
		}
		
		//服务器返回数据
		public override void handle(JObject jo)
		{
			// An errormsg whose text is empty counts as no error, the same as a missing key.
			string errorMsg = string.Empty;
			if(jo["errormsg"]!=null)
			{
				errorMsg = jo["errormsg"].ToString();
			}
			
			if(errorMsg != string.Empty)
			{
				ui_messageBox2.getMe().setString(errorMsg);
				return ;
			}
			
			string data = string.Empty;
			if(jo["data"]!=null)
			{
				data = jo["data"].ToString();
			}
			if(data == string.Empty)
			{
				return ;
			}
			//体力
			if(data == "sharesuccess")
			{
				// A share sends addGold with 15 only when Account's m_Limittili is exactly 1; any
				// other value sends addTili with 10.
				if(Account.getMe().m_Limittili == 1)
				{
					MasterServer.addGold.getMe().send(15);
				}
				else
				{
					MasterServer.addTili.getMe().send(10);
				}

			}
			else if(data == "guanggaosuccess")
			{
				MasterServer.addTili.getMe().send(10);
				
			}
		}
		
		public virtual void send(bool share,bool guanggao)
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
			// Both flags go out as JSON booleans, so the server sees true/false rather than text.
			dataJson.Add(new JProperty("share", share));
			dataJson.Add(new JProperty("guanggao", guanggao));
			sendData(dataJson.ToString());
		}
		
	}
}
