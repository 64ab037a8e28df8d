/*
 * Private chat over the master-server channel. handle takes a pushed JSON message and either pops
 * up its error text or records it as coming from the friend, while send posts a message and
 * records it as the player's own. Both go through addContent, which files the message under the
 * friend id and adds it to the chat window only when that window is open on the same friend.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 好友私聊：发出的和收到的（推送 {playid, content}）都记进 ChatContentManager，正在和他聊天就显示
    /// </summary>
    class FriendChat : basePlayerMsg
    {
        static FriendChat g_stance = null;

        public FriendChat()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_chat;
        }

        public static FriendChat getMe()
        {
            if (g_stance == null)
                g_stance = new FriendChat();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // Casting a missing error token gives null, so a push without error falls through to
            // the message path, which then needs playid and content.
            string err = (string)jo["error"];
            if (err != null)
            {
                GameObject objectProptip = UIManager.getMe().GetProptip();
                objectProptip.GetComponent<ui_proptip>().settring(err);
                return;
            }
            addContent(jo["playid"].ToString(), jo["content"].ToString(), false);
        }

        void addContent(string friendid, string content, bool isself)
        {
            chatContent c = new chatContent();
            c.content = content;
            c.isself = isself;
            c.time = System.DateTime.Now.Ticks;
            ChatContentManager.getMe().AddContent(friendid, c);
            ui_chat ui = ui_chat.getMe();
            if (ui != null && ui.friendDataid == friendid)
                ui.AddGrid(content, isself);
        }

        public virtual void send(string friendid, string content)
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("otherid", friendid),
                                     new JProperty("content", content));
            sendData(jo.ToString());
            addContent(friendid, content, true);
        }
    }
}
