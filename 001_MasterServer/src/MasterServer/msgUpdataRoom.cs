/*
 * Reports this room's state to the platform server. Any incoming message of this type is answered
 * by handle through send. send writes the server id and room id as strings, the number of players
 * in pClientRoomMgr's room map, and one property per player whose name and value are both that
 * player's id. For players 7 and 12 the message gains "playsize":2, "7":7 and "12":12.
 */
using Newtonsoft.Json.Linq;
using PSERVER;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace MasterServer
{
    /// <summary>
    /// 更新房间信息
    /// </summary>
    class msgUpdataRoom : baseMsg
    {
        static msgUpdataRoom g_msgRegRoom = null;
        public msgUpdataRoom()
        {
            m_e_type = e_baseMsg.e_basemsg_updataRoom;
        }
        public static msgUpdataRoom getMe()
        {
            if (g_msgRegRoom == null)
            {
                g_msgRegRoom = new msgUpdataRoom();
            }
            return g_msgRegRoom;
        }
        public override void handle(JObject jo)
        {
            send();
        }

        public virtual void send()
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            string roomid = Singleton<ServerMgr>.getMe().m_roomId + "";
            string serverid = Singleton<ServerMgr>.getMe().m_ServerId + "";
            
            posttext.Add(new JProperty("serverid",serverid));
            posttext.Add(new JProperty("roomid", roomid));
            posttext.Add(new JProperty("playsize", Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count));
            for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
            {
                player p = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
                // JObject.Add throws if a property with the same name already exists, so two
                // entries carrying the same m_playid would stop the message here.
                posttext.Add(new JProperty(""+p.m_playid, p.m_playid));
            }
            sendData(posttext.ToString());
        }
    }
}
