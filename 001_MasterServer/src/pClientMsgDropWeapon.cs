/*
 * Announces a dropped weapon. The sender writes the weapon's uuid, type and 2D position. handle
 * creates that weapon through WeaponMgr at z 0, turned 90 degrees about Y, but only when the game
 * mode is DaLuanDou and no weapon with that uuid exists yet.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgDropWeapon : basePClientMsg
{
    static pClientMsgDropWeapon Instance = null;
    public pClientMsgDropWeapon()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponDropped;
    }

    public static pClientMsgDropWeapon getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgDropWeapon();
        }
        return Instance;
    }

    public void SendWeaponDropToAllClient(long uuid, E_WeaponType weaponList_id, Vector3 vec)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(uuid);
        msg.Write((int)weaponList_id);
        msg.Write(vec.x);
        msg.Write(vec.y);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        // In any other mode the message is ignored.
        if (Singleton<xj_GameManager>.getMe().GetMode() != GameMode.DaLuanDou)
        {
            return;
        }

        long uuid = msg.ReadInt64();
        // A uuid that WeaponMgr already knows stops here, so a repeated drop message never creates
        // a second copy.
        if (WeaponMgr.getMe().FindWeaponById(uuid) != null)
        {
            return;
        }
        E_WeaponType weaponList_id = (E_WeaponType)msg.ReadInt32();
        Vector3 pos;
        pos.x = msg.ReadFloat();
        pos.y = msg.ReadFloat();
        pos.z = 0;
        WeaponMgr.getMe().createWeapon(uuid, weaponList_id, pos,Quaternion.Euler(0, 90, 0));
    }
}
