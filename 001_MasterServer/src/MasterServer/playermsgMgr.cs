/*
 * Routes each player-server JSON message to the handler registered for its numeric type. `getMe`
 * builds the single instance and calls `init` once, which puts every message singleton into a
 * static map keyed by its m_e_type. `handle` parses the raw text, turns its "type" field into the
 * enum key and passes the parsed object to the matching handler's `handle`. `loop` calls `loop` on
 * every registered handler each tick. Incoming text reaches `handle` from playerwebsocketMgr's
 * `loop_msg`, which drains the socket's message queue.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MasterServer;
using System;

namespace MasterServer
{
	/// <summary>
	/// 玩家消息处理
	/// </summary>
	class playermsgMgr
	{
		private static playermsgMgr g_playermsgMgr;
		/// <summary>
		/// Static and keyed by message enum; because `addMsg` uses AddOrReplace, two handlers that
		/// report the same m_e_type leave only the one added last.
		/// </summary>
		private static gameMap<e_basePlayerMsg, basePlayerMsg> m_baseMsgMap = new gameMap<e_basePlayerMsg, basePlayerMsg>();
		
		public playermsgMgr()
		{
			
		}
		
		public static playermsgMgr getMe()
		{
			if (g_playermsgMgr == null)
			{
				g_playermsgMgr = new playermsgMgr();
				// Registration happens only through this first getMe call; an instance made with
				// the public constructor starts with whatever the static map already holds.
				g_playermsgMgr.init();
			}
			return g_playermsgMgr;
		}
	
		// 初始化消息的处理
		public  void init()
		{
			// Each getMe here creates that handler's singleton if it does not exist yet, so
			// handlers are built at registration time rather than on first message.
			addMsg(MasterServer.loginplayermsg.getMe());
			addMsg(MasterServer.addBlackList.getMe());
			addMsg(MasterServer.addFriend.getMe());
			addMsg(MasterServer.agreeFriend.getMe());
			addMsg(MasterServer.deleteFriend.getMe());
			addMsg(MasterServer.removeBlackList.getMe());
			addMsg(MasterServer.SearchFriend.getMe());
			addMsg(MasterServer.updateFriendList.getMe());
			addMsg(MasterServer.InviteFriend.getMe());
			addMsg(MasterServer.followFriend.getMe());
			addMsg(MasterServer.UnderLineNotify.getMe());
			addMsg(MasterServer.FriendChat.getMe());
			addMsg(MasterServer._createRoom.getMe());
			addMsg(MasterServer._pipei.getMe());
			addMsg(MasterServer.deleteGold.getMe());
			addMsg(MasterServer.duihuanmaCheck.getMe());
			addMsg(MasterServer.findRoom.getMe());
			addMsg(MasterServer.getdata.getMe());
			addMsg(MasterServer.getroomlist.getMe());
			addMsg(MasterServer.getyanzhengma.getMe());
			addMsg(MasterServer.gonggao.getMe());
			addMsg(MasterServer.hreat.getMe());
			addMsg(MasterServer.ios_pay_Check.getMe());
			addMsg(MasterServer.android_pay_Check.getMe());
			addMsg(MasterServer._outRoom.getMe());
			addMsg(MasterServer.isInRoom.getMe());
			addMsg(MasterServer.player_exit.getMe());
			addMsg(MasterServer.qiehuanfangjian.getMe());
			addMsg(MasterServer.saveData.getMe());
			addMsg(MasterServer.speedLogin.getMe());
			addMsg(MasterServer.TimeLimit.getMe());
			addMsg(MasterServer.yueka_getInfo.getMe());
			addMsg(MasterServer.yueka_lingqu.getMe());
			addMsg(MasterServer.yx_bind.getMe());
			addMsg(MasterServer.yx_getyzm.getMe());
			addMsg(MasterServer.yx_isbang.getMe());
			addMsg(MasterServer.yx_wangji.getMe());
			addMsg(MasterServer.zhuce_acc_mima.getMe());
			addMsg(MasterServer.refashroomlist.getMe());
			addMsg(MasterServer.inviteplayer.getMe());
			addMsg(MasterServer.awardofplayer.getMe());
			addMsg(MasterServer.inviteOfgetAward.getMe());
			addMsg(MasterServer.inviteOfinfo.getMe());
			addMsg(MasterServer.getinvite_info.getMe());
			addMsg(MasterServer.addGold.getMe());
			addMsg(MasterServer.addTili.getMe());
			addMsg(MasterServer.getTili.getMe());
			addMsg(MasterServer.deleteTili.getMe());
			addMsg(MasterServer.LimitTili.getMe());
			addMsg(MasterServer.LimitWeapon.getMe());
			addMsg(MasterServer.msg_duihuanweapon.getMe());
			addMsg(MasterServer.msg_addItem.getMe());
			addMsg(MasterServer.msg_readItems.getMe());
			addMsg(MasterServer.msg_removeItem.getMe());
			addMsg(MasterServer.update_item.getMe());
			addMsg(MasterServer.msg_updateWeapon.getMe());
			addMsg(MasterServer._4v4CreateRoom.getMe());
			addMsg(MasterServer._4v4EnterRoomById.getMe());
			addMsg(MasterServer._4v4GetRoomList.getMe());
			addMsg(MasterServer._4v4OutWaiting.getMe());
			addMsg(MasterServer._4v4P_zipeiInfo.getMe());
			addMsg(MasterServer._4v4Pipei.getMe());
			addMsg(MasterServer._4v4ReadGo.getMe());
			addMsg(MasterServer._4v4RoomChat.getMe());
			addMsg(MasterServer._4v4StartGame.getMe());
			addMsg(MasterServer._4v4Tiren.getMe());
			addMsg(MasterServer._4v4ChanageOwer.getMe());
			addMsg(MasterServer.SearchRoom.getMe());
			addMsg(MasterServer._4v4getScore.getMe());
			addMsg(MasterServer.msg4v4PlayExit.getMe());
			addMsg(MasterServer._4v4zTryagain.getMe());
			addMsg(MasterServer.setName.getMe());
			addMsg(MasterServer.set_Touxiang.getMe());
			addMsg(MasterServer._4v4ChangeSecret.getMe());
			addMsg(MasterServer._4v4joinFriend.getMe());
			addMsg(MasterServer._4v4DestroyRoom.getMe());
			addMsg(MasterServer.getVersion.getMe());
			addMsg(MasterServer.bugmsg.getMe());
			addMsg(MasterServer.setyuyan.getMe());
		}
        
        // 释放消息
		private  void shutdown()
		{
			
			
		}
        
        //添加
		private void addMsg(MasterServer.basePlayerMsg data)
		{
			// The handler's own m_e_type is the key, so a handler must set it in its constructor
			// before being added.
			m_baseMsgMap.AddOrReplace(data.m_e_type,data);
		}
        
        //逻辑更新
		public  void loop(float t)
		{
			// Count is re-read on each pass and entries are fetched by position, so every
			// registered handler gets one `loop` call per tick.
			for(int i=0;i < m_baseMsgMap.Count;i++)
			{
				m_baseMsgMap.getDataByIndex(i).loop();
			}
		}
        
        //收到消息
		public  void handle(string jsonText)
		{
			// JObject.Parse throws on text that is not a JSON object; nothing here catches it, so
			// the exception reaches the caller.
			JObject data = JObject.Parse(jsonText);
			// Accepts either a number or a numeric string, e.g. {"type":12} and {"type":"12"} both
			// give enum value 12; a missing "type" makes the indexer return null before ToString
			// is called.
			e_basePlayerMsg msgType = (e_basePlayerMsg)(System.Convert.ToInt32(data["type"].ToString()));
			MasterServer.basePlayerMsg msghandle;
			if(m_baseMsgMap.TryGetValue(msgType, out  msghandle))
			{
				msghandle.handle(data);
				
			}
			else
			{
				// An unknown type is only logged together with the full raw text; the message is
				// then dropped.
				logMgr.log("消息没有注册！：" + jsonText);
			}
		}
	}
}
