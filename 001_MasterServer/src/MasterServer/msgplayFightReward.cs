/*
 * Exchanges fight results with the platform server. send reports one player's id and whether that
 * player won. handle reads back the new level, exp and gold together with the gold and exp just
 * added, and stores the new values on the matching player in pClientRoomMgr. It then broadcasts
 * all six values to the game clients through pServerMsgUpdataLevelGoldExp.
 */
using Newtonsoft.Json.Linq;
using System;
using PSERVER;
namespace MasterServer
{  
    class msgplayFightReward : baseMsg
    {
        static msgplayFightReward g_msgplayExit = null;
        //是否登陆成功；
        public bool m_islogin = false;
        public msgplayFightReward()
        {
            m_e_type = e_baseMsg.e_basemsg_FightReward;
        }
        public static msgplayFightReward getMe()
        {
            if (g_msgplayExit == null)
            {
                g_msgplayExit = new msgplayFightReward();
            }
            return g_msgplayExit;
        }
        public virtual void send(player _PlayerClient,bool iswin)
        {
            JObject posttext = new JObject();
            posttext.Add(new JProperty("type", m_e_type));
            posttext.Add(new JProperty("playid", _PlayerClient.m_playid));
            posttext.Add(new JProperty("iswin", iswin));
            sendData(posttext.ToString());
        }

        public override void handle(JObject jo)
        {
            // The reply names the player field "playerid", while send writes "playid".
            int playerid = Convert.ToInt32(jo["playerid"].ToString());
            int level = Convert.ToInt32(jo["level"].ToString());
            int curexp = Convert.ToInt32(jo["curexp"].ToString());
            int gold = Convert.ToInt32(jo["gold"].ToString());
            int addgold = Convert.ToInt32(jo["addgold"].ToString());
            int addexp = Convert.ToInt32(jo["addexp"].ToString());

            player p1 = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
            if (p1 != null)
            {
                p1.m_level = level;
                p1.m_exp = curexp;
                p1.m_gold = gold;
                // The clients get the update only when the player is still found in the room.
                PSERVER.pServerMsgUpdataLevelGoldExp.getMe().send(playerid, level, curexp, gold, addgold, addexp);
            }

        }
    }

}
