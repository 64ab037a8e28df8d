/*
 * Handles the server's bullet-effect message on the client. It reads the effect's position,
 * rotation and lifetime, then finds the weapon of the given type. It spawns the effect prefab of
 * that weapon's missile at that pose and destroys it after the read lifetime. For SpaceGun effects
 * it also records which player owns the spawned sphere.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgCreateDestroyBulletEffect : base4v4ClientMsg
{
    static M4v4ClientMsgCreateDestroyBulletEffect g_msglogin = null;
    public M4v4ClientMsgCreateDestroyBulletEffect()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_CreateDestroyBulletEffect;
    }
    public static M4v4ClientMsgCreateDestroyBulletEffect getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgCreateDestroyBulletEffect();
            return g_msglogin;
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public override void handle(NetIncomingMessage msg)
    {
        Vector3 pos = Vector3.zero;
        Quaternion rot;
        E_WeaponType weaponType;
        // Field order must match the sender exactly: an int uuid, a byte weapon type, an int
        // player id, then seven Int16 values decoded by the base class's Int16ToFloat. Those seven
        // are position x and y, rotation x, y, z and w, then the lifetime. Only x and y of the
        // position are carried, so z stays 0.
        int uuid = msg.ReadInt32();
        weaponType = (E_WeaponType)(msg.ReadByte());
        float ms;
        int playerid = msg.ReadInt32();

        pos.x = Int16ToFloat(msg.ReadInt16());
        pos.y = Int16ToFloat(msg.ReadInt16());
        rot.x = Int16ToFloat(msg.ReadInt16());
        rot.y = Int16ToFloat(msg.ReadInt16());
        rot.z = Int16ToFloat(msg.ReadInt16());
        rot.w = Int16ToFloat(msg.ReadInt16());
        ms = Int16ToFloat(msg.ReadInt16());

        HotWeapon_4v4 wp 
        = (HotWeapon_4v4)WeaponMgr_4v4.getMe().FindWeaponByType(weaponType);
        if (wp == null)
        {
            return;
        }
        GameObject go = wp.m_Missile;

        if (!go)
        {
            return;
        }
        BulletBase_4v4 bulletBase = go.GetComponent<BulletBase_4v4>();
        if (!bulletBase)
        {
            return;
        }
        GameObject effect = bulletBase.m_Effect;

        GameObject effectobj = GameObject.Instantiate(effect, pos, rot) as GameObject;
        GameObject.Destroy(effectobj, ms);
        if(weaponType==E_WeaponType.SpaceGun)
        {
            SpaceSphere_4v4 spSphere = effectobj.GetComponent<SpaceSphere_4v4>();
            spSphere.m_playerid = playerid;
        }
    }
}
