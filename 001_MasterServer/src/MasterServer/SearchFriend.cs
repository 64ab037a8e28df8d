/*
 * Looks up a player from the entered text, and on a match goes straight on to a friend request
 * through addFriend, so a successful search needs no further step from the player. An error reply
 * only shows a prompt. A reply with neither error nor otherid does nothing.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 按输入的 id 或名字找玩家：找到（回复 otherid）就发好友请求 addFriend，找不到提示 error
    /// </summary>
    class SearchFriend : basePlayerMsg
    {
        static SearchFriend g_stance = null;

        public SearchFriend()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_search;
        }

        public static SearchFriend getMe()
        {
            if (g_stance == null)
                g_stance = new SearchFriend();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            string err = (string)jo["error"];
            if (err != null)
            {
                GameObject objectProptip = UIManager.getMe().GetProptip();
                objectProptip.GetComponent<ui_proptip>().settring(err);
                return;
            }
            // The found id is forwarded unchanged as the target of addFriend.send.
            string otherid = (string)jo["otherid"];
            if (otherid != null)
                addFriend.getMe().send(otherid);
        }

        public virtual void send(string otherid)
        {
            // The search text goes under the otherid key, the same key the reply uses for the
            // found player.
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("otherid", otherid));
            sendData(jo.ToString());
        }
    }
}
