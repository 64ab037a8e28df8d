/*
 * Fetches the 4v4 room list and hands ui_4v4RoomList a list on every reply, even an error. The
 * rows use the lowercase _4v4roomInfo type, not the _4v4RoomInfo used for room details.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
    /// <summary>
    /// 4v4 房间列表：回复 data 为房间数组，交给 ui_4v4RoomList 分页显示
    /// </summary>
    class _4v4GetRoomList : basePlayerMsg
    {
        static _4v4GetRoomList g_stance = null;

        public _4v4GetRoomList()
        {
            m_e_type = e_basePlayerMsg.e_4v4getroomlist;
        }

        public static _4v4GetRoomList getMe()
        {
            if (g_stance == null)
                g_stance = new _4v4GetRoomList();
            return g_stance;
        }

        public override void handle(JObject jo)
        {
            // Starts empty, so an error or a missing data key reaches updateroomlist as zero rooms
            // instead of skipping the call.
            List<_4v4roomInfo> lists = new List<_4v4roomInfo>();
            if (jo["error"] != null)
                logMgr.log("_4v4GetRoomList error : " + jo["error"].ToString());
            else if (jo["data"] != null)
                lists = jo["data"].ToObject<List<_4v4roomInfo>>();
            ui_4v4RoomList ui = ui_4v4RoomList.getMe();
            // The list UI may not exist; the rooms are then discarded.
            if (ui != null)
                ui.updateroomlist(lists);
        }

        public virtual void send()
        {
            JObject jo = new JObject(new JProperty("type", m_e_type),
                                     new JProperty("playid", Account.getMe().getPlayId().ToString()));
            sendData(jo.ToString());
        }
    }
}
