/*
 * Applies a health update from the server. handle reads the target player id, the new hp, the
 * attacker kind as a byte, the attacker id and the attacker's weapon type. It then passes all but
 * the target id to that player's health handler. getMe and shutdown manage one shared instance.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;


class M4v4ClientMsgPlayerHP : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerHP Instance;


    public M4v4ClientMsgPlayerHP()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerHP;
    }

    public static new M4v4ClientMsgPlayerHP getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgPlayerHP();
        }
        return Instance;
    }

    public override void shutdown()
    {
        Instance = null;
    }


    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        int hp = msg.ReadInt32();
        // The attacker kind takes a single byte on the wire, while the weapon type that follows
        // takes a full Int32.
        E_AttackObjType attackObjType = (E_AttackObjType)msg.ReadByte();
        int attackId = msg.ReadInt32();
        E_WeaponType attackObjweaponType = (E_WeaponType)msg.ReadInt32();


        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(ptoid);
        if (player == null)
        {
            return;
        }
        player.m_healthHandle.setHp(hp, attackObjType,attackId, attackObjweaponType);
    }

}
