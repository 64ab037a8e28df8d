/*
 * Rebuilds the shared friend buffer from a server reply and refreshes the friend screens that are
 * open. handle empties BufferFriend.FriendLists and reads six fields, each holding a JSON array as
 * a string. It deserializes them with LitJson into friend records and appends one FriendData per
 * record, tagged with identity, online state and fight state. Only when all six fields are present
 * is the buffer filled and the UI told to update. send requests the lists with just the type and
 * play id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using cn.sharesdk.unity3d;
using path = System.IO.Path;
using LitJson;
using Newtonsoft.Json.Linq;
namespace MasterServer
{
	class updateFriendList : basePlayerMsg
	{
		static updateFriendList g_stance;
		public updateFriendList()
		{
			m_e_type = e_basePlayerMsg.e_basemsg_update;
		}
		public static updateFriendList getMe()
		{
			if (g_stance == null)
			{
				g_stance = new updateFriendList();
			}
			return g_stance;
		}

		public override void handle(JObject jo)
		{
            // The buffer is cleared before the field check, so a reply missing any list still
            // empties it, and no UI refresh follows.
            BufferFriend.getMe().FriendLists.Clear();

			string onlinefreeList = (string)jo["friendonlinefreelist"];
			string underList = (string)jo["friendunderlist"];
			string onlinefreeList1 = (string)jo["blackonlinefreelist"];
			string underList1 = (string)jo["blackunderlist"];

            string onlineFightList = (string)jo["friendonlinefightlist"];
            // The blacklist fight key is spelled with a capital L; JObject lookups are
            // case-sensitive, so it must match the server's field name exactly.
            string onlineFightList1 = (string)jo["blackonlinefightList"];
            logMgr.log(BufferFriend.getMe().FriendLists.ToString());
            logMgr.log("msg:" + onlinefreeList);
            logMgr.log("msg1:" + underList);
            logMgr.log("msg2:" + onlinefreeList1);
            logMgr.log("msg3:" + underList1);
            // An empty array "[]" counts as present and yields zero entries, but one absent field
            // fails the whole check.
            if (onlinefreeList != null && underList != null && onlinefreeList1 != null && underList1 != null && onlineFightList!=null && onlineFightList1 != null)
			{
                logMgr.log(onlinefreeList+underList+onlinefreeList1+underList1);

				List<friend> onlinefreeFriend = new List<friend>();
				List<friend> underFriend = new List<friend>();
				List<friend> onlinefreeBlack = new List<friend>();
				List<friend> underBlack = new List<friend>();


                List<friend> onlineFight = new List<friend>();
                List<friend> onlineFight1 = new List<friend>();
                onlinefreeFriend = JsonMapper.ToObject<List<friend>>(onlinefreeList);
				underFriend = JsonMapper.ToObject<List<friend>>(underList);
				onlinefreeBlack = JsonMapper.ToObject<List<friend>>(onlinefreeList1);
				underBlack = JsonMapper.ToObject<List<friend>>(underList1);

                onlineFight = JsonMapper.ToObject<List<friend>>(onlineFightList);
                onlineFight1 = JsonMapper.ToObject<List<friend>>(onlineFightList1);
				// Entries are appended in a fixed order: online-free friends, offline friends,
				// fighting friends, fighting blacklisted, online-free blacklisted, offline
				// blacklisted. Consumers of FriendLists see that order.
				for (int i = 0; i < onlinefreeFriend.Count; i++)
				{
					FriendData f_data = new FriendData();
					f_data.id = onlinefreeFriend[i].playid;
					f_data.Name = onlinefreeFriend[i].name;
					// level holds the record's index as text, so index 12 becomes "12".
					f_data.level = onlinefreeFriend[i].index.ToString();
					f_data.identity = 1;  //表示自己是执行好友方
					f_data.state = 1;  //表示在线情况 （1在线状态   0是离线状态）
                    // fightstate is 1 for the free and offline lists and 0 for both fight lists,
                    // so an offline entry still reads 1 here.
                    f_data.fightstate = 1;
					BufferFriend.getMe().FriendLists.Add(f_data);
				}
				for (int i = 0; i < underFriend.Count; i++)
				{
					FriendData f_data = new FriendData();
					f_data.id = underFriend[i].playid;
					f_data.Name = underFriend[i].name;
					f_data.level = underFriend[i].index.ToString();
					f_data.identity = 1;  //表示自己是执行好友方
					f_data.state = 0;  //表示在线情况 （1在线状态   0是离线状态）
                    f_data.fightstate = 1;
					BufferFriend.getMe().FriendLists.Add(f_data);
				}
                // Players in a fight are always marked online (state 1) with fightstate 0.
                for (int i = 0; i < onlineFight.Count; i++)
                {
                    FriendData f_data = new FriendData();
                    f_data.id = onlineFight[i].playid;
                    f_data.Name = onlineFight[i].name;
                    f_data.level = onlineFight[i].index.ToString();
                    f_data.identity = 1;  //表示自己是执行好友方
                    f_data.state = 1;  //表示在线情况 （1在线状态   0是离线状态）
                    f_data.fightstate = 0;
                    BufferFriend.getMe().FriendLists.Add(f_data);
                }

                for (int i = 0; i < onlineFight1.Count; i++)
                {
                    FriendData f_data = new FriendData();
                    f_data.id = onlineFight1[i].playid;
                    f_data.Name = onlineFight1[i].name;
                    f_data.level = onlineFight1[i].index.ToString();
                    f_data.identity = 0;  //表示自己是执行黑名单方
                    f_data.state = 1;  //表示在线情况 （1在线状态   0是离线状态）
                    f_data.fightstate = 0;
                    BufferFriend.getMe().FriendLists.Add(f_data);
                }

				for (int i = 0; i < onlinefreeBlack.Count; i++)
				{
					FriendData f_data = new FriendData();
					f_data.id = onlinefreeBlack[i].playid;
					f_data.Name = onlinefreeBlack[i].name;
					f_data.level = onlinefreeBlack[i].index.ToString();
					f_data.identity = 0;  //表示自己是执行黑名单方
					f_data.state = 1;  //表示在线情况 （1在线状态   0是离线状态）
                    f_data.fightstate = 1;
					BufferFriend.getMe().FriendLists.Add(f_data);
				}

				for (int i = 0; i < underBlack.Count; i++)
				{
					FriendData f_data = new FriendData();
					f_data.id = underBlack[i].playid;
					f_data.Name = underBlack[i].name;
					f_data.level = underBlack[i].index.ToString();
					f_data.identity = 0;  //表示自己是执行黑名单方
					f_data.state = 0;  //表示在线情况 （1在线状态   0是离线状态）
                    f_data.fightstate = 1;
					BufferFriend.getMe().FriendLists.Add(f_data);
				}


				// Each screen is refreshed only when its getMe returns an instance, and the three
				// checks are independent of one another.
				if (UI_Friend.getMe() != null)
				{
					UI_Friend.getMe().UpdateFriendLists();
				}

                if (UI_FightFriend.getMe() != null)
                {
                    UI_FightFriend.getMe().UpdateFriendLists();
                }
				
				if (ui_4_4FriendLists.getMe() != null)
				{
					ui_4_4FriendLists.getMe().UpdateFriendLists();
				}
			}
		}

		public virtual void send()
		{
			JObject o1 = new JObject();
			//添加一个
			o1.Add(new JProperty("type", m_e_type));
			o1.Add(new JProperty("playid", Account.getMe().getPlayId().ToString()));
			sendData(o1.ToString());
		}
	}
}
