/*
 * Spawns the effect shown when a bullet is destroyed. The sender writes an id, the weapon type, a
 * 2D position, the rotation and a lifetime. On clients, handle follows the weapon's m_Missile
 * prefab to its BulletBase, instantiates that component's m_Effect at the received pose, and
 * schedules it for removal. If any link in that chain is missing, handling ends without an effect.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgCreateBulletEffect : basePClientMsg
{
    static pClientMsgCreateBulletEffect g_msglogin;
    public pClientMsgCreateBulletEffect()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreateDestroyBulletEffect;
    }

    public static pClientMsgCreateBulletEffect getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgCreateBulletEffect();
        }
        return g_msglogin;
    }

    public void SendCreateMsgToPserver(E_WeaponType e_WeaponType, Vector3 vec, Quaternion quaternion,
        float DestroyTime)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(CreateUUID.CreateID());
        msg.Write((int)e_WeaponType);
        msg.Write(vec.x);
        msg.Write(vec.y);
        msg.Write(quaternion.x);
        msg.Write(quaternion.y);
        msg.Write(quaternion.z);
        msg.Write(quaternion.w);
        msg.Write(DestroyTime);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        // The server returns before reading any field, so nothing is instantiated there.
        if (CommonConstants.isServer)
        {
            return;
        }

        Vector3 vec;
        Quaternion quaternion;
        long uuid = msg.ReadInt64();
        E_WeaponType e_WeaponType = (E_WeaponType)msg.ReadInt32();
        vec.x = msg.ReadFloat();
        vec.y = msg.ReadFloat();
        // z is not sent, so the effect spawns at z 0.
        vec.z = 0;
        quaternion.x = msg.ReadFloat();
        quaternion.y = msg.ReadFloat();
        quaternion.z = msg.ReadFloat();
        quaternion.w = msg.ReadFloat();
        float DestroyTime = msg.ReadFloat();

        HotWeapon _HotWeapon = (HotWeapon)WeaponMgr.getMe().FindWeaponByType(e_WeaponType);
        if (_HotWeapon == null)
        {
            return;
        }

        GameObject gameobject = _HotWeapon.m_Missile;
        if (!gameobject)
        {
            return;
        }

        BulletBase _bulletBase = gameobject.GetComponent<BulletBase>();
        if (!_bulletBase)
        {
            return;
        }

        GameObject _Effect = _bulletBase.m_Effect;
        GameObject abc=MonoBehaviour.Instantiate(_Effect, vec, quaternion);
        // Unity's delayed Destroy removes the spawned instance after DestroyTime seconds; for
        // example, 0.5 removes it half a second after spawning. The prefab itself is untouched.
        MonoBehaviour.Destroy(abc, DestroyTime);

    }
}
