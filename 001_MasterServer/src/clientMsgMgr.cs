/*
 * Central dispatcher for room messages on the client side. init registers one singleton handler
 * per message type. handle and loop_PServerMsg read a leading Int16 type and route the message to
 * that handler, and handle also unpacks grouped sub-messages. Outgoing messages queued through
 * Writtenpackage are batched into a single packet each Update. sendMsgToPServer delivers it by
 * WebSocket relay, by local hand-off when this process is the server, or by Lidgren.
 */
using UnityEngine;
using System.Collections;
using Lidgren.Network;
using System.Collections.Generic;
using System;
using System.Linq;

public class clientMsgMgr
{
	private static clientMsgMgr g_clientMsgMgr;
	private gameMap<MSCommon.DaluandouServerMessageType, basePClientMsg> m_baseMsgMap = new gameMap<MSCommon.DaluandouServerMessageType, basePClientMsg>();
    private Queue<NetOutgoingMessage> m_NetOutgoingMessageQueue = new Queue<NetOutgoingMessage>();
    public  clientMsgMgr()
	{
	}
	public static clientMsgMgr getMe()
	{
		if (g_clientMsgMgr == null)
		{
			g_clientMsgMgr = new clientMsgMgr();
			g_clientMsgMgr.init();
		}
		return g_clientMsgMgr;
	}
	/// <summary>
	/// Each handler is keyed by its own m_e_type, so two handlers with the same type would collide
	/// in m_baseMsgMap.
	/// </summary>
	public void init()
	{
        //登录
        addMsgHandle(clientMsgLoginZZ.getMe());
        addMsgHandle(clientMsgLogin.getMe());
        addMsgHandle(clientMsgCreateOBj.getMe());
        addMsgHandle(pClientMsgPlayerPosRotition.getMe());
		addMsgHandle(pClientMsgChangeMap.getMe());
        addMsgHandle(pClientMsgGetMapInfo.getMe());
        addMsgHandle(pClientMsgCreatePlayer.getMe());
        addMsgHandle(pClientMsgPlayerAttack.getMe());
        addMsgHandle(pClientMsgIsServer.getMe());
        addMsgHandle(pClientMsgOBjSync.getMe());
        addMsgHandle(pClientMsgDropWeapon.getMe());
        addMsgHandle(pClientMsgResetPlayerPos.getMe());
        addMsgHandle(pclientMsgPlayerAddForce.getMe());
        addMsgHandle(pClienntMsgChat.getMe());
        addMsgHandle(pClientMsgPlayerExitPServer.getMe());
        addMsgHandle(pClientMsgPing.getMe());
        addMsgHandle(pClienntMsgGroup.getMe());
        addMsgHandle(pClientMsgWeaponDropFromPlayerHand.getMe());
        addMsgHandle(pClientMsgPlayerSendMyHp.getMe());
        addMsgHandle(pClientInitScene.getMe());
        addMsgHandle(pClientMsgPlayerPickUpWeapon.getMe());
        addMsgHandle(pClientMsgPlayerDeath.getMe());
        addMsgHandle(pClientMsgGameOver.getMe());
		addMsgHandle(pClientMsgNetObjDestroy.getMe());
		addMsgHandle(pClientMsgChangeState.getMe());
		addMsgHandle(pClientMsgSnakeTarget.getMe());
        addMsgHandle(pClientMsgThrowWeapon.getMe());
        addMsgHandle(pClientMsgCreateBullet.getMe());
        addMsgHandle(pClientMsgCreateBulletEffect.getMe());
        addMsgHandle(pClientMsgOBjState.getMe());
        addMsgHandle(pClientMsgBossRobot.getMe());
		addMsgHandle(pClientMsgPlaneBoss.getMe());
		addMsgHandle(pClientMsgBossShark.getMe());
		addMsgHandle(pClientMsgBossSnowMan.getMe());
		addMsgHandle(pClientMsgBossLavaTortoise.getMe());
		addMsgHandle(PclientMsgResetSyncObject.getMe());
        addMsgHandle(pClientMsgHuangguan.getMe());
        addMsgHandle(pClientMsgAddGoldExp.getMe());
        addMsgHandle(pClientMsgUpdataLevel.getMe());
        addMsgHandle(pClientMsgChangeMapOver.getMe());
        addMsgHandle(pClientMsgSendGuaJi.getMe());
        addMsgHandle(pClientMsgPlayerUseItem.getMe());
        addMsgHandle(pClientMsgVoiceState.getMe());
		addMsgHandle(pClientMsgResetStandbytime.getMe());
        addMsgHandle(pClientMsgReleaseSkill.getMe());

        addMsgHandle(pClientMsgCreateAllSpark.getMe());
        addMsgHandle(pClientMsgDestroyAllSpark.getMe());
        addMsgHandle(pClienntMsgSendEmoji.getMe());
        addMsgHandle(pClienntMsgCreateAutoMap.getMe());
        addMsgHandle(pClientMsgSpace_baseAim.getMe());
        addMsgHandle(pClientMsgHeart.getMe());
        addMsgHandle(pClientMsgFlySwordSync.getMe());

        addMsgHandle(pClientMsgFlyMechaSync.getMe());
        addMsgHandle(pClientMsgFlyMechaAttack.getMe());
        addMsgHandle(pClientMsgFlyMechaDead.getMe());

        addMsgHandle(pClientMsgMapGezi.getMe());
        addMsgHandle(pClientCreateBoomDan.getMe());
    }

    /// <summary>
    /// Each handler's shutdown runs first, then the map is cleared and refilled by init. After a
    /// shutdown the same handler instances stay registered and ready for the next room.
    /// </summary>
    public void shutdown()
    {
        for (int i = 0; i < m_baseMsgMap.Count; i++)
        {
            m_baseMsgMap.getDataByIndex(i).shutdown();
        }
        m_baseMsgMap.Clear();
        init();
    }
    public void addMsgHandle(basePClientMsg data)
    {
        m_baseMsgMap.Add(data.m_e_type, data);
    }
    public void Update()
    {
        // The WebSocket client is pumped on every Update, even when the peer-to-peer client does
        // not exist yet.
        pclient.webSocketClient.getMe().loop();
        // Outside server mode, handler updates and batched sends wait until pClientMgr has a
        // NetClient.
        if (!CommonConstants.isServer)
        {
            if (pClientMgr.getMe().m_p2pNetClient == null)
            {
                return;
            }
        }

        for (int i = 0; i < m_baseMsgMap.Count; i++)
        {
            m_baseMsgMap.getDataByIndex(i).Update();
        }
        loop_SendMsg();
    }
    public  virtual void loop_PServerMsg(NetIncomingMessage msg)
    {
        basePClientMsg BasePClientMsg = null;
        // The type is read first, so the handler receives the message positioned just after the
        // type field.
        MSCommon.DaluandouServerMessageType type =  (MSCommon.DaluandouServerMessageType)msg.ReadInt16();
        if (m_baseMsgMap.TryGetValue(type, out BasePClientMsg))
        {
            BasePClientMsg.handle(msg);
        }
        else
        {
            // Unregistered types are only logged, and the message is dropped.
            logMgr.log("pclient 没有注册这消息："+ type);
        }
    }
    public virtual void addPServerMsg(NetIncomingMessage msg)
    {
        loop_PServerMsg(msg);
    }
    public void handle(NetIncomingMessage msg)
    {
        if (!CommonConstants.isServer)
        {
            if (pClientMgr.getMe().m_p2pNetClient == null)
            {
                return;
            }
        }
        MSCommon.DaluandouServerMessageType type = (MSCommon.DaluandouServerMessageType)msg.ReadInt16();
        // Only the group type carries several sub-messages. Other types go straight to their
        // handler, and an unknown type is ignored without logging.
        if (type!= MSCommon.DaluandouServerMessageType.group)
        {
            basePClientMsg BasePClientMsg = null;
            if (m_baseMsgMap.TryGetValue(type, out BasePClientMsg))
            {
                BasePClientMsg.handle(msg);
            }
            
            return;
        }
        while (true)
        {
            // Each sub-message is copied into its own incoming message with an initial capacity of
            // 1000, created from pClientMgr's client.
            NetIncomingMessage im = pClientMgr.getMe().m_p2pNetClient.CreateIncomingMessage(NetIncomingMessageType.Data, 1000);
            // The loop ends when Read_group returns null or an empty array.
            byte[] szbyte = msg.Read_group();
            if (szbyte == null)
            {
                break;
            }
            if (szbyte.Count()==0)
            {
                break;
            }
            im.Write(szbyte, szbyte.Length);
            basePClientMsg BasePClientMsg = null;
            MSCommon.DaluandouServerMessageType type2 = (MSCommon.DaluandouServerMessageType)im.ReadInt16();
            // The bit length is taken after the type is read. netAnalysis records it per type even
            // when no handler exists.
            int lengthBits = im.LengthBits;
            if (m_baseMsgMap.TryGetValue(type2, out BasePClientMsg))
            {
                BasePClientMsg.handle(im);
                // A handler may shut the client down. In that case the rest of the group is
                // abandoned without recycling.
                if (pClientMgr.getMe().m_p2pNetClient == null)
                {
                    return;
                }
                pClientMgr.getMe().m_p2pNetClient.Recycle(im);
            }
            else
            {
                logMgr.log("pclient 没有注册这消息：" + type2);
            }
            netAnalysis.getMe().setdata((int)type2, lengthBits);
        }
    }

    public NetOutgoingMessage createOutMessage()
    {
        if (pClientMgr.getMe().m_p2pNetClient != null)
        {
            return pClientMgr.getMe().m_p2pNetClient.CreateMessage();
        }
        if (masterServer_P2PMgr.getMe().m_p2pNet != null)
        {
            return  masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
        }
        return null;
    }

    /// <summary>
    /// Messages are only queued here. They leave in one batch the next time loop_SendMsg runs from
    /// Update.
    /// </summary>
    public void Writtenpackage(NetOutgoingMessage Msg)
    {
        m_NetOutgoingMessageQueue.Enqueue(Msg);
    }

	public void loop_SendMsg()
	{
		if (m_NetOutgoingMessageQueue.Count  != 0)
		{
            // The peer-to-peer client is preferred when both peers exist, the reverse of
            // basePClientMsg.createOutMessage.
            NetOutgoingMessage om = createOutMessage();
			if (om== null)
			{
				// With no peer to build a packet, everything queued is discarded instead of kept
				// for later.
				m_NetOutgoingMessageQueue.Clear();
				return;
			}
			// 999 is written where receivers read the Int16 type, followed by each queued message
			// added with Write_group.
			om.Write((System.Int16)999);
			while (m_NetOutgoingMessageQueue.Count>0)
			{
                NetOutgoingMessage im = m_NetOutgoingMessageQueue.Dequeue();
                om.Write_group(im);
            }
            sendMsgToPServer(om);
        }
	}

    public NetSendResult sendMsgToPServer(NetOutgoingMessage msg)
    {
        // In relay mode, the raw packet bytes go through the WebSocket client and the result is
        // always reported as Sent.
        if (pClientMgr.getMe().m_iszhongzuan)
        {
            pclient.webSocketClient.getMe().send(msg.m_data, msg.LengthBytes);
            return NetSendResult.Sent;
        }
        else if (CommonConstants.isServer)
        {
            // When this process is the room server, the packet is copied into an incoming message,
            // its type is read, and it is handed straight to pServerMsgMgr without touching the
            // network.
            NetIncomingMessage im =  masterServer_P2PMgr.getMe().m_p2pNet.CreateIncomingMessage(NetIncomingMessageType.Data,0);
            im.Write(msg);
            MSCommon.DaluandouServerMessageType type = MSCommon.DaluandouServerMessageType.none;
            type = (MSCommon.DaluandouServerMessageType)im.ReadInt16();
            PSERVER.pServerMsgMgr.getMe().handle(im,type);
            return NetSendResult.Sent;
        }
        else
        {
            // With no connection, or one that is not Connected, the message is dropped but still
            // reported as Sent.
            if (pClientMgr.getMe().m_connectPServer == null)
            {
                return NetSendResult.Sent;
            }
            if (pClientMgr.getMe().m_connectPServer.getState() != NetConnectionStatus.Connected)
            {
                return NetSendResult.Sent;
            }
            NetSendResult result = pClientMgr.getMe().m_p2pNetClient.SendMessage(msg, pClientMgr.getMe().m_connectPServer, NetDeliveryMethod.ReliableOrdered);
            // The explicit flush is needed because pClientMgr configures the client with
            // AutoFlushSendQueue off.
            pClientMgr.getMe().m_p2pNetClient.FlushSendQueue();
            return result;
        }
    }
}
