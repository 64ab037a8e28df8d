/*
 * Sends the payment data and buy type to the server for checking, together with the play id and
 * login id. ExecuteJosnOk gives the reply's info text to payyanzhengok when errormsg is empty, or
 * the error text to payyanzhengerror otherwise. One instance is reached through getMe.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace MasterServer
{
	class android_pay_Check: basePlayerMsg
	{
		static android_pay_Check g_stance = null;
		
		public android_pay_Check()
		{
			m_e_type = e_basePlayerMsg.e_androidpay;
		}
		
		public static android_pay_Check getMe()
		{
			if (g_stance == null)
				g_stance = new android_pay_Check();
			return g_stance;
		}
		
		public override void handle(JObject jo)
		{
			ExecuteJosnOk(jo);
		}
		public string ExecuteJosnOk(JObject jo)
		{
			string strErrorCode = string.Empty;
			
			if (jo["errormsg"] != null)
			{
				strErrorCode = jo["errormsg"].ToString();
			}
			
			if (strErrorCode == string.Empty)
			{
				// A success reply must include info, or ToString throws on the null token.
				string str = jo["info"].ToString();
				LoginServerMgr.getMe().payyanzhengok ( str);
				
			}
			else
			{
				LoginServerMgr.getMe().payyanzhengerror( strErrorCode);
			}
			return string.Empty;
		}
		
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().payyanzhengerror(jsonText);
		}
		
		public void send(string paydata,int buytype)
		{
			JObject jo = new JObject(new JProperty("type",m_e_type), 
			                         new JProperty("playid",Account.getMe().getPlayId().ToString()),
			                         new JProperty("loginid",LoginServerMgr.getMe().m_loginid),
			                         new JProperty("paydata", paydata),
                                     new JProperty("buytype",buytype.ToString())
			                         );
			sendData(jo.ToString());
		}
	}
}
