/*
 * Registers the updataPlay message type with msgMgr. handle ignores incoming messages of this
 * type. send builds a JSON object holding the type and pClientRoomMgr's room id, and this code
 * passes it to nothing.
 */
using Newtonsoft.Json.Linq;

namespace MasterServer
{  
    /// <summary>
    /// 服务器地图信息
    /// </summary>
    class msgplayUpdata_LoginServer : baseMsg
    {
        static msgplayUpdata_LoginServer g_msgplayExit = null;
        //是否登陆成功；
        public bool m_islogin = false;
        public msgplayUpdata_LoginServer()
        {
            m_e_type = e_baseMsg.e_basemsg_updataPlay;
        }


        public static msgplayUpdata_LoginServer getMe()
        {
            if (g_msgplayExit == null)
            {
                g_msgplayExit = new msgplayUpdata_LoginServer();
            }
            return g_msgplayExit;
        }
        public override void handle(JObject jo)
        {

        }

        public virtual void send()
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("roomid", Singleton< pClientRoomMgr>.getMe().m_roomId));

        }
    }

}
