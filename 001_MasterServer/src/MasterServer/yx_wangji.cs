/*
 * Sends youxiang and a yanzhengma to the server. A reply without errormsg passes a fixed notice to
 * LoginServerMgr.OnGetmimaOk; an errormsg goes to OnGetmimaError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yx_wangji : MasterServer.basePlayerMsg 
	{
		private static yx_wangji g_stance;

		public yx_wangji()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_yx_wangji;
		}
	
		public static yx_wangji getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yx_wangji();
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
			// Any non-empty errormsg is treated as failure; an empty or missing one as success.
			if(errorMsg == string.Empty)
			{
				logMgr.log("密码已发送给邮箱");
				LoginServerMgr.getMe().OnGetmimaOk("密码已发送至注册邮箱，请查看邮箱!");
			}
			else
			{
				LoginServerMgr.getMe().OnGetmimaError(errorMsg);
			}
			return string.Empty;
		}

		/// <summary>
		/// Not called from handle; it reports a fixed network-failure text.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnGetmimaError("获得密码失败，请检查网络！");
		}
		public void Send(string youxiang,string yanzhengma)
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("youxiang", youxiang));
			dataJson.Add(new JProperty("yanzhengma", yanzhengma));
			sendData(dataJson.ToString());
		}
	}
}
