/*
 * Syncs a BossTortoise's state changes and HP between players. Every message starts with the type,
 * the boss's 64-bit uuid and a sub-type byte. Sub-type 0 carries a state byte and an extra byte;
 * sub-type 1 carries HP as a 16-bit value. handle finds the synced object by uuid and forwards the
 * values to its BossTortoise component.
 */
using System;
using Lidgren.Network;
using UnityEngine;

public class pClientMsgBossLavaTortoise : basePClientMsg
{
    static pClientMsgBossLavaTortoise g_msglogin;
    public pClientMsgBossLavaTortoise()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_BossLavaTortoise;
    }
    public static pClientMsgBossLavaTortoise getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgBossLavaTortoise();
        }
        return g_msglogin;
    }

    public void SendMsgChangeState(long uuid, int state, int i = 0)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        // Sub-type 0. state and i are cast to bytes, so values above 255 wrap; for example, state
        // 260 arrives as 4.
        msg.Write((Byte)0);
        msg.Write((Byte)state);
        msg.Write((Byte)i);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendHp(long uuid, int Hp)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((Byte)1);
        // HP is narrowed to Int16, so it must stay within -32768..32767; 40000 would arrive as
        // -25536.
        msg.Write((Int16)Hp);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        long uuid = msg.ReadInt64();
        int type = msg.ReadByte();

        NetworkSyncObject nso = NetWorkplayerManager.getMe().GetNetSyncableObjectByID(uuid);
        // An unknown uuid or a missing component leaves the rest of the message unread.
        if (!nso)
        {
            return;
        }

        BossTortoise bgr = nso.GetComponent<BossTortoise>();
        if (!bgr)
        {
            return;
        }
        switch(type)
        {
            case 0:
                {
                    int state = msg.ReadByte();
                    int i = msg.ReadByte();
                    bgr.LavaTortoise_ChangeState(state, i);
                }
                break;
            case 1:
                {
                    int Hp = msg.ReadInt16();
                    bgr.ReceiveHp(Hp);
                }
                break;
        }
    }

}
