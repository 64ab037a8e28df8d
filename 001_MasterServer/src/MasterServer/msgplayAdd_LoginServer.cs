/*
 * send tells the platform server which player id entered which room. handle takes the reply's
 * level, exp and gold and copies them onto the matching player in pClientRoomMgr. A reply for a
 * player id that is not in the room changes nothing.
 */
using Newtonsoft.Json.Linq;
using System;

namespace MasterServer
{  
    class msgplayAdd_LoginServer : baseMsg
    {
        static msgplayAdd_LoginServer g_msgplayAdd = null;
        //是否登陆成功；
        public bool m_islogin = false;
        public msgplayAdd_LoginServer()
        {
            m_e_type = e_baseMsg.e_basemsg_AddPlayer;
        }
        public static msgplayAdd_LoginServer getMe()
        {
            if (g_msgplayAdd == null)
            {
                g_msgplayAdd = new msgplayAdd_LoginServer();
            }
            return g_msgplayAdd;
        }
        public override void handle(JObject jo)
        {
            // Each field goes through Convert.ToInt32, so a reply that lacks a field or holds text
            // that is not an integer throws before the player is looked up.
            int playerid = Convert.ToInt32(jo["playid"].ToString());
            int level = Convert.ToInt32(jo["level"].ToString());
            int exp = Convert.ToInt32(jo["exp"].ToString());
            int gold = Convert.ToInt32(jo["gold"].ToString());

           // The player may have left before the reply arrived, so the lookup is null-checked.
           player p1 = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
            if(p1 != null)
            {
                p1.m_level = level;
                p1.m_exp = exp;
                p1.m_gold = gold;
            }   

        }

        public virtual void send(int playid,string roomid)
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("roomid", roomid));
            posttext.Add(new JProperty("playid", playid));
            sendData(posttext.ToString());
        }
    }

}
