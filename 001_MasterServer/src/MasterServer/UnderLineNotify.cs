/*
 * The payload of this push is never read.
 */
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 服务器推送：好友上线 / 下线，重新取好友列表
    /// </summary>
    class UnderLineNotify : basePlayerMsg
    {
        static UnderLineNotify g_stance = null;

        public UnderLineNotify()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_underline;
        }

        public static UnderLineNotify getMe()
        {
            if (g_stance == null)
                g_stance = new UnderLineNotify();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // Any message of this type, even one with an error key, triggers
            // updateFriendList.send; the list itself arrives later through that request's handler.
            updateFriendList.getMe().send();
        }
    }
}
