/*
 * Sends youxiang, mima and a yanzhengma to the server. A reply without errormsg reports a fixed
 * success text through OnYouxiangZhuceOk; otherwise the server's error text goes to
 * OnYouxiangZhuceError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class zhuce_acc_mima : MasterServer.basePlayerMsg 
	{
		private static zhuce_acc_mima g_stance;

		public zhuce_acc_mima()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_yx_zhuce;
		}
	
		public static zhuce_acc_mima getMe()
		{
			if(g_stance == null)
			{
				g_stance = new zhuce_acc_mima();
			}
			return g_stance;
		}
		
		//服务器返回数据
		public override void handle(JObject jo)
		{
			ExecuteJosnOk(jo);
		}
		public string ExecuteJosnOk(JObject jo)
		{
			string errorMsg = string.Empty;
			if(jo["errormsg"]!=null)
			{
				errorMsg = jo["errormsg"].ToString();
			}
			if(errorMsg == string.Empty)
			{
				logMgr.log("注册成功~~~");
				LoginServerMgr.getMe().OnYouxiangZhuceOk("注册成功");
			}
			else
			{
				LoginServerMgr.getMe().OnYouxiangZhuceError(errorMsg);
			}
			return string.Empty;
		}

		/// <summary>
		/// Not called from handle; it reports a fixed failure text instead of the text it receives.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnYouxiangZhuceError("注册失败，请检查网络！");
		}
		public void send(string youxiang,string mima,string yanzhenma)
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("youxiang", youxiang));
			dataJson.Add(new JProperty("mima", mima));
			// The parameter yanzhenma is sent under the key "yanzhengma", the same key yx_bind and
			// yx_wangji use.
			dataJson.Add(new JProperty("yanzhengma", yanzhenma));
			sendData(dataJson.ToString());
		}
	}
}
