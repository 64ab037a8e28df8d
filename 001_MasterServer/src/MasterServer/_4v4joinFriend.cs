/*
 * Handles the server's replies to a 4v4 friend-join request, and sends that request through a
 * single shared instance from getMe. handle checks an "error" field first, then "data", which
 * raises an invitation box, then "data2", which shows a short tip. send puts the message type,
 * this account's play id and the friend id into JSON and passes it to sendData.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace MasterServer
{
    class _4v4joinFriend : basePlayerMsg
    {
        public _4v4joinFriend()
        {
            this.m_e_type = e_basePlayerMsg.e_4v4joinfriend;
        }

        private static _4v4joinFriend g_stance;
        public static _4v4joinFriend getMe()
        {
            if (g_stance == null)
            {
                g_stance = new _4v4joinFriend();
            }
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // A non-null "error" wins, and the method returns before "data" or "data2" are read.
            string error = (string)jo["error"];
            if (error != null)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString(error);
                return;
            }

            if (jo["data"] != null)
            {
                // These values sit at the top level of jo, not inside "data".
                string roomid = jo["roomid"].ToString();
                string mima = jo["mima"].ToString();
                string name = jo["name"].ToString();
                GameObject inventObj = Singleton<UIManager>.getMe().GetInvent();
                // With no invitation object, the method returns early and any "data2" is skipped
                // as well.
                if (inventObj == null)
                    return;

                ui_inventMessageBox inventUi = inventObj.GetComponent<ui_inventMessageBox>();
                inventUi.setString(name, "邀请你参加王者战场");
                // If the invitation is accepted, SearchRoom.getMe().send runs with this roomid and
                // mima.
                inventUi.setInventFriend_4v4_callback(SearchRoom.getMe().send, roomid, mima);
            }

            // One message may carry both "data" and "data2", and "data" is handled first.
            if (jo["data2"] != null)
            {
                string setstring = "请求发送成功";
                GameObject ga = Singleton<UIManager>.getMe().GetProptip();
                ui_proptip uiipootip = ga.GetComponent<ui_proptip>();
                uiipootip.settring(setstring);
            }
        }

        virtual public void send(string friendid)
        {
            JObject joinWorldMsg = new JObject();

            // type holds the enum that the constructor set.
            joinWorldMsg.Add(new JProperty("type", m_e_type));
            joinWorldMsg.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
            joinWorldMsg.Add(new JProperty("friendid", friendid));

            sendData(joinWorldMsg.ToString());
        }
    }
}
