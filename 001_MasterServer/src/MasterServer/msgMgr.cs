/*
 * Routes JSON messages from the platform server to handlers. The first getMe call creates the
 * manager and, through init, puts each handler singleton into a static map keyed by its m_e_type.
 * handle parses the text, reads the integer "type" field and calls the matching handler's handle,
 * and it logs a message whose type is not registered. loop walks the map by index and calls each
 * handler's loop on every tick.
 */
using Newtonsoft.Json.Linq;
using PSERVER;
using System;
namespace MasterServer
{
    /// <summary>
    /// 消息管理
    /// </summary>
    class msgMgr
    {
        
        static msgMgr  g_msgMgr = null;

        //所有消息
        static gameMap<e_baseMsg, baseMsg> m_baseMsgMap = new gameMap<e_baseMsg, baseMsg>();
        public msgMgr()
        {

        }
        public static msgMgr getMe()
        {
            if (g_msgMgr == null)
            {
                g_msgMgr = new msgMgr();
                // init runs only when the manager is first created, so the handlers are registered
                // once.
                g_msgMgr.init();
            }
            return g_msgMgr;
        }
        public void init()
        {
            addMsg(loginLoginServer.getMe());
            addMsg(RegRoomLoginServer.getMe());
            addMsg(msgplayAdd_LoginServer.getMe());
            addMsg(msgplayExitRoom.getMe());
            addMsg(msgplayUpdata_LoginServer.getMe());
            addMsg(msgGetServerID.getMe());
            addMsg(hreatLoginServer.getMe());

            addMsg(msgplayFightReward.getMe());
            addMsg(msgUpdataRoom.getMe());
            addMsg(msgsetMaxPlaySize.getMe());
            addMsg(roomServerUnRegRoom.getMe());
        }

        void shutdown()
        {
               
        }

        void addMsg(baseMsg data)
        {
            // AddOrReplace means a second handler with the same m_e_type replaces the first rather
            // than failing.
            m_baseMsgMap.AddOrReplace(data.m_e_type, data);
        }

        public void loop(float t)
        {

            for (int i = 0; i < m_baseMsgMap.Count; i++)
            {
                m_baseMsgMap.getDataByIndex(i).loop();
            }
        }

        public void handle(string jsonText)
        {
            JObject item = JObject.Parse(jsonText);
            // Invalid JSON makes Parse throw, and a missing type field or one that is not an
            // integer also throws here, so neither case reaches the not-registered log below.
            e_baseMsg type = (e_baseMsg)Convert.ToInt32(item["type"].ToString());
            if (m_baseMsgMap.TryGetValue(type,out baseMsg bmsg))
            {
                bmsg.handle(item);                
            }
            else
            {
                logMgr.log("消息没有注册！：" + jsonText);
            }
        }     
    }

}
