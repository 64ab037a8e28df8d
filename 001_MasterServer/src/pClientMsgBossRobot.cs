/*
 * Syncs a Robot boss between players. Each message holds the type, the boss's uuid and a sub-type
 * byte. Sub-type 0 also carries three uuids for the two eye lasers and the missile. Sub-types 1 to
 * 3 are bare triggers for the gear, eye and missile events, and sub-type 4 carries HP as Int16.
 * handle resolves the uuid through NetWorkplayerManager and calls the matching Robot method.
 */
using System;
using Lidgren.Network;
using UnityEngine;

public class pClientMsgBossRobot : basePClientMsg
{
    static pClientMsgBossRobot g_msglogin;
    public pClientMsgBossRobot()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossRobot;
    }
    public static pClientMsgBossRobot getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgBossRobot();
        }
        return g_msglogin;
    }

    /// <summary>
    /// The three extra IDs are written in the order handle reads them: Eye01Lazer, Eye02Lazer, then
    /// Missile; swapping them would bind the wrong parts on receivers.
    /// </summary>
    public void SendUUID(long uuid, long Eye01Lazer_uuid, long Eye02Lazer_uuid, long Missile_uuid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)0);
        msg.Write(Eye01Lazer_uuid);
        msg.Write(Eye02Lazer_uuid);
        msg.Write(Missile_uuid);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// Sub-types 1, 2 and 3 carry no payload, so the receiver reads nothing after the sub-type
    /// byte.
    /// </summary>
    public void SendGearEvent(long uuid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)1);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendeyeEvent(long uuid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)2);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendMissileEvent(long uuid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)3);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendHp(long uuid, int Hp)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)4);
        // Narrowed to 16 bits, like the other bosses' HP; for example, 70000 arrives as 4464.
        msg.Write((Int16)Hp);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        long uuid = msg.ReadInt64();
        byte type = msg.ReadByte();
        NetworkSyncObject nso = NetWorkplayerManager.getMe().GetNetSyncableObjectByID(uuid);
        // The message is ignored when the uuid is not a synced object on this client, or when that
        // object lacks a Robot component.
        if(!nso)
        {
            return;
        }

        Robot Rot = nso.GetComponent<Robot>();
        if (!Rot)
        {
            return;
        }
        // Unknown sub-types are neither read further nor acted on.
        switch (type)
        {
            case 0:
                {
                    long Eye01Lazer_uuid = msg.ReadInt64();
                    long Eye02Lazer_uuid = msg.ReadInt64();
                    long Missile_uuid = msg.ReadInt64();
                    Rot.Robot_SetUUid(Eye01Lazer_uuid, Eye02Lazer_uuid, Missile_uuid);
                }
                break;
            case 1:
                {
                    Rot.Robot_SetGearEvent();
                }
                break;
            case 2:
                {
                    Rot.Robot_SeteyeEvent();
                }
                break;
            case 3:
                {
                    Rot.Robot_SetMissileEvent();
                }
                break;
            case 4:
                {
                    int Hp = msg.ReadInt16();
                    Rot.ReceiveHp(Hp);
                }
                break; 

        }
    }
}
