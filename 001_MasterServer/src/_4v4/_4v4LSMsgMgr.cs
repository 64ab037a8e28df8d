/*
 * Routes JSON messages from the management server to handler singletons by their numeric type.
 * getMe builds the router once and registers every handler. handle parses the text, reads "type"
 * and calls that handler's handle with the parsed object, logging any type that has no handler.
 */
using System;


namespace _4v4
{
    class _4v4LSMsgMgr
    {
        static _4v4LSMsgMgr g_msgMgr = null;


        static gameMap<e_baseMsg, _4v4LSBaseMsg> m_baseMsgMap = new gameMap<e_baseMsg, _4v4LSBaseMsg>();



        public static _4v4LSMsgMgr getMe()
        {
            if (g_msgMgr == null)
            {
                g_msgMgr = new _4v4LSMsgMgr();
                g_msgMgr.init();
            }
            return g_msgMgr;
        }

        public void init()
        {
            addMsg(_4v4LSHLogin.getMe());
            addMsg(_4v4LSUpdataRoom.getMe());
            addMsg(_4v4LSHreat.getMe());
            addMsg(Connect4v4Room.getMe());
            addMsg(_4v4SaveScore.getMe());
            addMsg(_4v4ResultofAward.getMe());
            addMsg(_4v4SaveGold.getMe());
            addMsg(_4v4diaoxian.getMe());
        }

        private void shutdown()
        {

        }

        private void addMsg(_4v4LSBaseMsg data)
        {
            // The map is keyed by type, so a second handler with the same type replaces the first.
            m_baseMsgMap.AddOrReplace(data.m_e_type, data);
        }

        public void loop()
        {
            for (int i = 0; i < m_baseMsgMap.Count; i++)
            {
                m_baseMsgMap.getDataByIndex(i).loop();
            }
        }

        public void handle(String jsonText)
        {
            // Invalid JSON or a missing "type" field throws out of this method.
            Newtonsoft.Json.Linq.JObject o = Newtonsoft.Json.Linq.JObject.Parse(jsonText);
            e_baseMsg _type = (e_baseMsg)Convert.ToInt32(o["type"].ToString());
            _4v4LSBaseMsg BM;
            if (m_baseMsgMap.TryGetValue(_type, out BM))
            {
                BM.handle(o);

            }
            else
            {
                logMgr.log("消息没有注册！：" + jsonText);
            }
        }

    }


}
