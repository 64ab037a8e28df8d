/*
 * Sends and applies state changes for a networked boss plane. Both messages share one type and are
 * told apart by a sub-type byte right after it: 0 carries a bullet index to fire, 1 a new
 * hit-point value. handle reads the sub-type and the object id, then finds the synced object and
 * its PlaneBoss component. It drops the message if either is missing.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

public class pClientMsgPlaneBoss : basePClientMsg
{
    static pClientMsgPlaneBoss Instance = null;

    public pClientMsgPlaneBoss()
    {
        m_e_type = DaluandouServerMessageType.client_logic_server_BossPlane;
    }

    public static pClientMsgPlaneBoss getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgPlaneBoss();
        }

        return Instance;
    }

    public void SendAnimate(long uuid,int index)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        // Sub-type 0. The bullet index is written as a byte, so it must lie in 0..255.
        nom.Write((byte)0);
        nom.Write(uuid);
        nom.Write((byte)index);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    public void SendHp(long uuid,int Hp)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write((byte)1);
        nom.Write(uuid);
        // Written as a short, so hit points must fit in -32768..32767.
        nom.Write((short)Hp);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    public override void handle(NetIncomingMessage msg)
    {
        byte index=msg.ReadByte();
        long uuid=msg.ReadInt64();

        NetworkSyncObject syncObj=Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(uuid);
        if (!syncObj)
            return;

        PlaneBoss mplane=syncObj.GetComponent<PlaneBoss>();
        if (!mplane)
            return;

        if (index == 0)//播放攻击动画
        {
            int bulletIndex=msg.ReadByte();
            mplane.Plane_NetShootBullet(bulletIndex);
        }
        else if (index == 1)
        {
            int hp = msg.ReadInt16();
            mplane.ReceiveHp(hp);
        }
    }

}
