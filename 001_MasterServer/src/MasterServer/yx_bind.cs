/*
 * Binds an account for the given player: youxiang, mima, yanzhengma, playid and a device id go to
 * the server. A reply without errormsg reports a fixed success text through OnbangdingOk; an
 * errormsg goes to OnbangdingError.
 */
using UnityEngine; 
using Newtonsoft.Json; 
using Newtonsoft.Json.Linq;
using Newtonsoft;

namespace MasterServer
{   
	class yx_bind : MasterServer.basePlayerMsg 
	{
		private static yx_bind g_stance;

		public yx_bind()
		{
			m_e_type = MasterServer.e_basePlayerMsg.e_weixinbangding;
		}
	
		public static yx_bind getMe()
		{
			if(g_stance == null)
			{
				g_stance = new yx_bind();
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
			// An errormsg holding an empty string also counts as success here.
			if(errorMsg == string.Empty)
			{
				logMgr.log("绑定成功");
				LoginServerMgr.getMe().OnbangdingOk("绑定成功");
			}
			else
			{
				LoginServerMgr.getMe().OnbangdingError(errorMsg);
			}
			return string.Empty;
		}

		/// <summary>
		/// Not called from handle; it reports its failure text through OnbangdingOk, the same
		/// callback used for success.
		/// </summary>
		public void ExecuteJosnError(string jsonText)
		{
			LoginServerMgr.getMe().OnbangdingOk("绑定失败，请检查网络！");
		}
		public void Send(string youxiang,string mima,string yanzhengma,string playid,string devid)
		{
			JObject dataJson = new JObject();
			dataJson.Add(new JProperty("type", m_e_type));
			dataJson.Add(new JProperty("youxiang", youxiang));
			dataJson.Add(new JProperty("mima", mima));
			dataJson.Add(new JProperty("yanzhengma", yanzhengma));
			dataJson.Add(new JProperty("playid", playid));
			// The device id goes out under the key "weiyiid".
			dataJson.Add(new JProperty("weiyiid", devid));
			sendData(dataJson.ToString());
		}
	}
}
