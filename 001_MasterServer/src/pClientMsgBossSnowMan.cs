/*
 * Syncs a BossSnowMan's animation triggers and HP. Each message holds the type, the boss uuid and
 * a sub-type byte. Sub-type 0 adds an ID from CreateUUID.CreateID, and sub-type 1 adds HP as
 * Int16. handle finds the synced object and passes the value to its BossSnowMan component.
 */
using System;
using Lidgren.Network;
using UnityEngine;

public class pClientMsgBossSnowMan : basePClientMsg
{
    static pClientMsgBossSnowMan g_msglogin;
    public pClientMsgBossSnowMan()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossSnowMan;
    }
    public static pClientMsgBossSnowMan getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgBossSnowMan();
        }
        return g_msglogin;
    }

    public void SendSetAnimate(long uuid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)0);
        // A new ID is created on every call and passed on to SnowMan_SetAnimation on the
        // receivers.
        msg.Write(CreateUUID.CreateID());

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendHp(long uuid, int Hp)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)1);
        // As with the other bosses, HP above 32767 does not fit; 32768 arrives as -32768.
        msg.Write((Int16)Hp);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        long uuid = msg.ReadInt64();
        int type = msg.ReadByte();
        
        // A uuid that is unknown here, or an object without BossSnowMan, drops the message.
        NetworkSyncObject nso = NetWorkplayerManager.getMe().GetNetSyncableObjectByID(uuid);
        if (!nso)
        {
            return;
        }

        BossSnowMan snObj = nso.GetComponent<BossSnowMan>();
        if (!snObj)
        {
            return;
        }

        switch (type)
        {
            case 0:
                {
                    long curuuid = msg.ReadInt64();
                    snObj.SnowMan_SetAnimation(curuuid);
                }
                break;

            case 1:
                {
                    int Hp = msg.ReadInt16();
                    snObj.ReceiveHp(Hp);
                }
                break;

        }
    }
}
