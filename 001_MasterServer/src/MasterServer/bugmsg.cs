/*
 * Sends user-entered bug text with the play id, and shows one of two fixed messages in the message
 * box depending on the reply. ExecuteJosnError shows the failure text too. One lazily created
 * instance is reached through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class bugmsg: basePlayerMsg
	{
		static bugmsg g_stance = null;
		
		public bugmsg()
		{
			m_e_type = e_basePlayerMsg.e_bug;
		}
		
		public static bugmsg getMe()
		{
			if (g_stance == null)
				g_stance = new bugmsg();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			
			
			ExecuteJosnOk(jo);
		}
		public string ExecuteJosnOk(JObject jo)
		{
			string strErrorCode = string.Empty;

			// When errormsg is present, the failure text is shown at once.
			if (jo["errormsg"] != null)
			{
				strErrorCode = jo["errormsg"].ToString();
                ui_messageBox2.getMe().setString("提交失败");
			}
			
			// If errormsg is present but renders as empty, this check passes as well, so both
			// messages are set in turn.
			if (strErrorCode == string.Empty)
			{
                ui_messageBox2.getMe().setString("提交成功");
				
			}
			
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
            ui_messageBox2.getMe().setString("提交失败");
		}
		
		public void send(string bug)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type), 
                                    new JProperty("playid",Account.getMe().getPlayId().ToString()),
                                    new JProperty("data", bug)
			                         );
			sendData(jo.ToString());
		}
	}
}
