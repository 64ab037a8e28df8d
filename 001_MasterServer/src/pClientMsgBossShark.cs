/*
 * Syncs a BossShark's state and HP. Messages carry the type, the boss uuid and a sub-type byte,
 * then either one state byte (sub-type 0) or an Int16 HP (sub-type 1). handle looks the uuid up
 * among the synced objects and forwards the value to the BossShark component.
 */
using System;
using Lidgren.Network;
using UnityEngine;

public class pClientMsgBossShark : basePClientMsg
{
    static pClientMsgBossShark g_msglogin;
    public pClientMsgBossShark()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossShark;
    }
    public static pClientMsgBossShark getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgBossShark();
        }
        return g_msglogin;
    }

    public void SendMsgChangeState(long uuid, int state)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)0);
        // The state travels as one byte, so only values 0 to 255 arrive unchanged.
        msg.Write((Byte)state);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendHp(long uuid, int Hp)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)1);
        msg.Write((Int16)Hp);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        long uuid = msg.ReadInt64();
        byte type = msg.ReadByte();
        
        NetworkSyncObject nso = NetWorkplayerManager.getMe().GetNetSyncableObjectByID(uuid);
        // Messages for objects this client does not know, or for objects with no BossShark, are
        // dropped.
        if (!nso)
        {
            return;
        }
        BossShark ruot = nso.GetComponent<BossShark>();
        if (!ruot)
        {
            return;
        }
        // Any other sub-type is ignored.
        switch (type)
        {
            case 0:
                {
                    int state = msg.ReadByte();
                    ruot.Shark_ChangeState(state);
                }
                break;

            case 1:
                {
                    int Hp = msg.ReadInt16();
                    ruot.ReceiveHp(Hp);
                }
                break;

        }
    }
}
