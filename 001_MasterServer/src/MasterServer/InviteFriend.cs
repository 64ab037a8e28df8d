/*
 * Sends a room invite for a friend, and one handle method serves both the sender's reply and the
 * push the invited player receives. The single instance comes from getMe. An error string ends
 * handling at the modal message box. Otherwise the data and data2 keys are checked separately, so
 * one message could both raise the invite box and show the sent prompt. Accepting the invite
 * passes the stored roomid and mima to findConnectRoom.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 邀请好友来我的大乱斗房间（同 _4v4joinFriend）：回复 error / data2 提示；
    /// 被邀请的人收到推送 {data, roomid, mima, name}，同意后 findConnectRoom 进房间
    /// </summary>
    class InviteFriend : basePlayerMsg
    {
        /// <summary>
        /// Created on the first getMe call and returned to every later caller.
        /// </summary>
        static InviteFriend g_stance = null;

        public InviteFriend()
        {
            m_e_type = e_basePlayerMsg.e_basemsg_invitefight;
        }

        public static InviteFriend getMe()
        {
            if (g_stance == null)
                g_stance = new InviteFriend();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            string error = (string)jo["error"];
            // A present error key wins over everything else: the method returns before data or
            // data2 is read.
            if (error != null)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString(error);
                return;
            }
            if (jo["data"] != null)
            {
                string roomid = jo["roomid"].ToString();
                string mima = jo["mima"].ToString();
                string name = jo["name"].ToString();
                GameObject inventObj = Singleton<UIManager>.getMe().GetInvent();
                // With no invite box available the push is dropped, and its roomid and mima are
                // not kept anywhere.
                if (inventObj == null)
                    return;
                ui_inventMessageBox inventUi = inventObj.GetComponent<ui_inventMessageBox>();
                inventUi.setString(name, "邀请你参加大乱斗");
                // The roomid and mima go to the box together with the callback; the lambda takes
                // its room values as parameters instead of capturing the locals.
                inventUi.setInventFriendCallBack((_roomid, _mima) => LoginServerMgr.getMe().findConnectRoom(_roomid, _mima), roomid, mima);
            }
            // Checked even after data was handled, so a message carrying both keys does both
            // things.
            if (jo["data2"] != null)
            {
                GameObject ga = Singleton<UIManager>.getMe().GetProptip();
                ga.GetComponent<ui_proptip>().settring("请求发送成功");
            }
        }

        public virtual void send(string friendid)
        {
            // The request carries no roomid; only playid and friendid are sent.
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()),
                                     new JProperty("friendid", friendid));
            sendData(jo.ToString());
        }
    }
}
