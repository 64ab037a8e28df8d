using Lidgren.Network;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton registry that maps each message type to its base4v4ClientMsg handler and carries
/// client traffic in both directions. Outgoing messages are queued by Writtenpackage. On each
/// Update they are packed into one BaoDuanMessages envelope and sent directly, through the
/// websocket relay, or looped back into M4v4ServerMsgMgr when this process is the server. Incoming
/// envelopes are split into their groups, and each group is dispatched by its leading message type.
/// </summary>
public class p4v4ClientMsgMgr
{
    static p4v4ClientMsgMgr g_clientMsgMgr = null;
    private gameMap<MSCommon.Mode4v4ServerMessageType, base4v4ClientMsg> m_baseMsgMap = new gameMap<MSCommon.Mode4v4ServerMessageType, base4v4ClientMsg>();
    public p4v4ClientMsgMgr() { }

    /// <summary>
    /// init runs only when the instance is first created, so handlers are registered before any
    /// caller can use the manager.
    /// </summary>
    public static p4v4ClientMsgMgr getMe()
    {
        if (g_clientMsgMgr == null)
        {
            g_clientMsgMgr = new p4v4ClientMsgMgr();
            g_clientMsgMgr.init();
        }

        return g_clientMsgMgr;
    }

    /// <summary>
    /// AddOrReplace is keyed by each handler's m_e_type, so two handlers sharing a type leave only
    /// the last one registered.
    /// </summary>
    public void init()
    {
        addMsgHandle(M4v4ClientMsgChat.getMe());
        addMsgHandle(M4v4ClientMsgChangeState.getMe());
        addMsgHandle(M4v4ClientMsgPlayerPosRotition.getMe());
        addMsgHandle(M4v4ClientMsgChange4v4MapOk.getMe());
        addMsgHandle(M4v4ClientMsgChangeWeapon.getMe());
        addMsgHandle(M4v4ClientMsgCreateDestroyBulletEffect.getMe());
        addMsgHandle(M4v4ClientMsgCreatePlayer.getMe());
        addMsgHandle(M4v4ClientMsgCreateWeaponModel.getMe());
        addMsgHandle(M4v4ClientMsgLogin.getMe());
        addMsgHandle(M4v4ClientMsgLoginZZ.getMe());
        addMsgHandle(M4v4ClientMsgNetObjDestroy.getMe());
        addMsgHandle(M4v4ClientMsgOBjSync.getMe());
        addMsgHandle(M4v4ClientMsgPickUpWeapon.getMe());
        addMsgHandle(M4v4ClientMsgPlayerAttack.getMe());
        addMsgHandle(M4v4ClientMsgPlayerDeath.getMe());
        addMsgHandle(M4v4ClientMsgPlayerHP.getMe());
        addMsgHandle(M4v4ClientMsgPlayerAim.getMe());
        addMsgHandle(M4v4ClientMsgPlayerExitPServer.getMe());
        addMsgHandle(M4v4clientMsgPlayerAddForce.getMe());
        addMsgHandle(M4v4ClientMsgResurgence.getMe());
        addMsgHandle(M4v4ClientMsgGameTimeCount.getMe());
        addMsgHandle(M4v4ClientMsgPlayerDeadUpdate.getMe());
        addMsgHandle(M4v4ClientMsgPlayerCurGoldUpdate.getMe());
        addMsgHandle(M4v4ClientMsgGameOver.getMe());
        addMsgHandle(M4v4ClientMsgHeart.getMe());
        addMsgHandle(M4v4ClientMsgGameStart.getMe());
        addMsgHandle(M4v4ClientMsgSetInitialWeapon.getMe());
        addMsgHandle(M4v4ClientMsgSetTeam.getMe());
        addMsgHandle(M4v4ClientMsgPlayerExitPipei.getMe());
        addMsgHandle(M4v4ClientMsgReleaseSkill.getMe());
        addMsgHandle(M4V4ClientMsgCreateAllSpark.getMe());
        addMsgHandle(M4v4ClientMsgDestroyAllSpark.getMe());
        addMsgHandle(M4v4ClienntMsgSendEmoji.getMe());
        addMsgHandle(M4v4ClientMsgInitScene.getMe());
        addMsgHandle(M4v4ClientMsgDropWeapon.getMe());
        addMsgHandle(M4v4ClientMsgResetSyncObject.getMe());
    }
    /// <summary>
    /// Each handler is shut down before the map is rebuilt. Handlers whose shutdown nulls their
    /// static instance, such as M4v4clientMsgPlayerAddForce, get fresh instances from getMe when
    /// init runs again.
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

    public void addMsgHandle(base4v4ClientMsg data)
    {
        m_baseMsgMap.AddOrReplace(data.m_e_type, data);
    }

    /// <summary>
    /// Handler updates run before loop_SendMsg, so anything they enqueue leaves in the same batch.
    /// </summary>
    public void Update()
    {
        if (!CommonConstants.isServer && p4v4ClientMgr.getMe().m_p2pNetClient == null)
        {
            return;
        }
        for (int i = 0; i < m_baseMsgMap.Count; i++)
        {
            m_baseMsgMap.getDataByIndex(i).Update();
        }
        loop_SendMsg();
    }
    /// <summary>
    /// Reads the type straight from msg without envelope unpacking. Unlike handle, it logs types
    /// that have no handler.
    /// </summary>
    public virtual void loop_PServerMsg(NetIncomingMessage msg)
    {
        base4v4ClientMsg basemsg;
        MSCommon.Mode4v4ServerMessageType e_msg = (MSCommon.Mode4v4ServerMessageType)msg.ReadInt16();
        if (m_baseMsgMap.TryGetValue(e_msg, out basemsg))
        {
            basemsg.handle(msg);
        }
        else
        {
            logMgr.log("pclient 没有注册这消息：" + e_msg);
        }
    }
    public virtual void addPServerMsg(NetIncomingMessage msg)
    {
        loop_PServerMsg(msg);
    }
    public void handle(NetIncomingMessage msg)
    {
        if (!CommonConstants.isServer && p4v4ClientMgr.getMe().m_p2pNetClient == null)
        {
            return;
        }
        // Anything other than an envelope is dispatched directly, and an unregistered type is
        // dropped without logging.
        MSCommon.Mode4v4ServerMessageType mgsid = (MSCommon.Mode4v4ServerMessageType)msg.ReadInt16();
        if (mgsid != MSCommon.Mode4v4ServerMessageType.BaoDuanMessages)
        {

            base4v4ClientMsg basemsg;
            if (m_baseMsgMap.TryGetValue(mgsid, out basemsg))
            {
                basemsg.handle(msg);
            }

            return;
        }
        // Groups are read until Read_group returns null or an empty array. Each group is copied
        // into a pooled incoming message of 1000 bytes so its handler reads it like a standalone
        // message.
        while (true)
        {
           NetIncomingMessage  m_data = p4v4ClientMgr.getMe().m_p2pNetClient.CreateIncomingMessage(NetIncomingMessageType.Data, 1000);
            byte[] buff = msg.Read_group();
            if (buff == null)
            {
                break;
            }
            if (buff.Count() == 0)
            {
                break;
            }

            m_data.Write(buff, buff.Length);
            MSCommon.Mode4v4ServerMessageType e_msg = (MSCommon.Mode4v4ServerMessageType)m_data.ReadInt16();
            // The length is taken before handle and Recycle, so netAnalysis records the group's
            // size even after the message goes back to the pool.
            int lengthBits = m_data.LengthBits;

            base4v4ClientMsg basemsg;
            if (m_baseMsgMap.TryGetValue(e_msg, out basemsg))
            {
                basemsg.handle(m_data);
                p4v4ClientMgr.getMe().m_p2pNetClient.Recycle(m_data);
            }
            else
            {
                logMgr.log("pclient 没有注册这消息：" + e_msg);
            }
            netAnalysis.getMe().setdata((int)e_msg, lengthBits);
        }
    }





    public NetOutgoingMessage createOutMessage()
    {
        if (p4v4ClientMgr.getMe().m_p2pNetClient != null)
        {
            return p4v4ClientMgr.getMe().m_p2pNetClient.CreateMessage();
        }
        else if (Mode4v4.M4v4ServerMgr.getMe().m_p2pNet_M4v4 != null)
        {
            return Mode4v4.M4v4ServerMgr.getMe().m_p2pNet_M4v4.CreateMessage();
        }

        return null;
    }
    Queue<NetOutgoingMessage> m_NetOutgoingMessageQueue = new Queue<NetOutgoingMessage>();
    public void Writtenpackage(NetOutgoingMessage Msg)
    {
        m_NetOutgoingMessageQueue.Enqueue(Msg);
    }
    /// <summary>
    /// If no peer can build the envelope, the queue is cleared rather than left to grow. For
    /// example, three queued messages become one send: the BaoDuanMessages header followed by three
    /// groups in FIFO order.
    /// </summary>
    public void loop_SendMsg()
    {
        if (m_NetOutgoingMessageQueue.Count != 0)
        {
            NetOutgoingMessage regMsg = createOutMessage();
            if (regMsg == null)
            {
                m_NetOutgoingMessageQueue.Clear();
                return;
            }
            regMsg.Write((short)MSCommon.Mode4v4ServerMessageType.BaoDuanMessages);

            while (m_NetOutgoingMessageQueue.Count > 0)
            {
                NetOutgoingMessage netmsg = m_NetOutgoingMessageQueue.Dequeue();
                regMsg.Write_group(netmsg );
             }
            sendMsgToPServer(regMsg);
        }
    }
    public NetSendResult sendMsgToPServer(NetOutgoingMessage msg)
    {

        // When this process is the server, the envelope is turned into an incoming message and
        // handed straight to M4v4ServerMsgMgr. The first short read is the BaoDuanMessages type
        // written by loop_SendMsg.
        if (CommonConstants.isServer)
        {
            NetIncomingMessage r_msg = Mode4v4.M4v4ServerMgr.getMe().m_p2pNet_M4v4.CreateIncomingMessage(NetIncomingMessageType.Data, 0);
            r_msg.Write(msg);
            MSCommon.Mode4v4ServerMessageType e_msgid = MSCommon.Mode4v4ServerMessageType.none;
            e_msgid = (MSCommon.Mode4v4ServerMessageType)r_msg.ReadInt16();

            Mode4v4.M4v4ServerMsgMgr.getMe().handle(r_msg, e_msgid);
            return NetSendResult.Sent;
        }


        if (p4v4ClientMgr.getMe().m_iszhongzuan == true)
        {
            pclient.webSocketClient.getMe().send(msg.m_data, msg.LengthBytes);
            return NetSendResult.Sent;
        }
        // With no connection, or one that is not yet connected, the message is dropped and Sent is
        // still returned.
        if (p4v4ClientMgr.getMe().m_connectPServer == null)
        {
            return NetSendResult.Sent;
        }

        if (p4v4ClientMgr.getMe().m_connectPServer.getState() != NetConnectionStatus.Connected)
        {
            return NetSendResult.Sent;
        }
        // Sends ReliableOrdered and flushes at once, so each batch goes out this frame instead of
        // waiting for the peer's own send cycle.
        NetSendResult result = p4v4ClientMgr.getMe().m_p2pNetClient.SendMessage(msg, p4v4ClientMgr.getMe().m_connectPServer, NetDeliveryMethod.ReliableOrdered);
        p4v4ClientMgr.getMe().m_p2pNetClient.FlushSendQueue();
        return result;
    }
}
