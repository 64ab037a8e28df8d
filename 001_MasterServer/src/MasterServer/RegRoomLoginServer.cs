/*
 * Registers this server's room with the platform server over JSON. The shared instance from getMe
 * builds a request with the message type and with ServerMgr's room and server ids as strings,
 * sends it, and then asks ScenesMgr to switch to ServerWaitScene. msgMgr routes the platform's
 * reply into handle, which logs the room id and clears the in-flight flag so that a later send can
 * go out. send does nothing until msgGetServerID holds an id and the p2p address is non-empty.
 */
using Newtonsoft.Json.Linq;
using PSERVER;
using UnityEngine.SceneManagement;

namespace MasterServer
{
    //发送创建房间消息  
    //服务器回复

    /// <summary>
    /// 注册房间
    /// </summary>
    class RegRoomLoginServer : baseMsg
    {
        static RegRoomLoginServer g_msgRegRoom = null;
        /// <summary>
        /// Set by send and cleared only by handle; while it is true, every further send returns at
        /// once.
        /// </summary>
        bool m_sending = false;
        public RegRoomLoginServer()
        {
            m_e_type = e_baseMsg.e_basemsg_regRoom;
        }
        public static RegRoomLoginServer getMe()
        {
            if (g_msgRegRoom == null)
            {
                g_msgRegRoom = new RegRoomLoginServer();
            }
            return g_msgRegRoom;
        }
        public override void handle(JObject jo)
        {
            //平台服务器回复创建房间ok！准备完毕
            string roomid = jo["roomid"].ToString();
            m_sending = false;
            logMgr.log("reg room ok! roomid:" + roomid);
        }

        public virtual void send(int playerSize=0)
        {
            if(m_sending)
            {
                return;
            }
            // With no p2p address configured there is nothing to register, so no request is built
            // and the flag stays clear.
            if(CommonConstants.Serverip_p2p == string.Empty)
            {
                return;
            }
            if(msgGetServerID.getMe().m_isGetServerID==false)
            {
                return;
            }
            // The flag is raised before the data goes out, so a second call made before the reply
            // is ignored.
            m_sending = true;
            JObject posttext = new JObject();
            //客户端请求创建房间
            posttext.Add(new JProperty("type", m_e_type));
            // The ids are sent as strings, although ServerMgr holds them as ints that
            // msgGetServerID fills in.
            string serverid = Singleton<ServerMgr>.getMe().m_ServerId + "";
            string roomid = Singleton<ServerMgr>.getMe().m_roomId + "";
            posttext.Add(new JProperty("roomid", roomid));
            posttext.Add(new JProperty("serverid", serverid));
            posttext.Add(new JProperty("playerSize", playerSize));
            sendData(posttext.ToString());
            //游戏刚刚启动时候 排队
            Singleton<ScenesMgr>.getMe().chanageScene("RegRoomLoginServer 注册房间 一次", "ServerWaitScene", E_SceneType.e_FightRoom, null);
        }
    }
}
