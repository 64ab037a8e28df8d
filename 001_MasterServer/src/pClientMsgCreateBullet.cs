/*
 * Replicates a shot. The sender writes an id from CreateUUID.CreateID, a 2D position, the full
 * rotation, the shooter id, the weapon type, a 2D direction, the attack and the speed. handle
 * reads these back in the same order, finds the weapon of that type in WeaponMgr, and spawns the
 * bullet through HotWeapon.NewBallet. The z components of position and direction are not sent and
 * become 0 on receipt.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgCreateBullet : basePClientMsg
{
    static pClientMsgCreateBullet Instance = null;

    public pClientMsgCreateBullet()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateBullet;
    }

    public static pClientMsgCreateBullet getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgCreateBullet();
        }
        return Instance;
    }

    public void SendCreateBulletToPServer(E_WeaponType _WeaponType, Vector3 vec, Quaternion quaternion, Vector3 direction, int BulletAtk, float Speed, int playerid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(CreateUUID.CreateID());
        // The z of vec and of direction is dropped. Any change to this write order must be copied
        // in handle, or every later field is misread.
        msg.Write(vec.x);
        msg.Write(vec.y);
        msg.Write(quaternion.x);
        msg.Write(quaternion.y);
        msg.Write(quaternion.z);
        msg.Write(quaternion.w);
        msg.Write(playerid);
        msg.Write((int)_WeaponType);
        msg.Write(direction.x);
        msg.Write(direction.y);
        msg.Write(BulletAtk);

        msg.Write(Speed);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        long uuid;
        Vector3 vec;
        Quaternion quaternion;
        Vector3 vec1;
        int playerid;
        int BulletAtk;
        float Speed;
        E_WeaponType _WeaponType;

        uuid = msg.ReadInt64();
        vec.x = msg.ReadFloat();
        vec.y = msg.ReadFloat();
        vec.z = 0;
        quaternion.x = msg.ReadFloat();
        quaternion.y = msg.ReadFloat();
        quaternion.z = msg.ReadFloat();
        quaternion.w = msg.ReadFloat();
        playerid = msg.ReadInt32();
        _WeaponType = (E_WeaponType)msg.ReadInt32();
        vec1.x = msg.ReadFloat();
        vec1.y = msg.ReadFloat();
        vec1.z = 0;
        BulletAtk = msg.ReadInt32();
        Speed = msg.ReadFloat();

        // The weapon is looked up by type only, and if none is found no bullet is spawned.
        HotWeapon _HotWeapon = (HotWeapon)WeaponMgr.getMe().FindWeaponByType(_WeaponType);
        if (_HotWeapon == null)
        {
            return;
        }
        // The received uuid is passed along, so the bullet carries the id the sender generated.
        GameObject gameObject = _HotWeapon.NewBallet(_HotWeapon.m_WeaponType, vec, quaternion, vec1, playerid, BulletAtk, Speed, uuid);
    }
}
