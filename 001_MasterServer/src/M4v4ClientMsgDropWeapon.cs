/*
 * Broadcasts dropped weapons and spawns their pickup models on clients. SendWeaponDropToAllClient
 * writes the uuid, the weapon type and the x and y position as full floats. handle reads them back
 * in that order, but only while the game mode is M4v4.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgDropWeapon : base4v4ClientMsg
{
    static M4v4ClientMsgDropWeapon Instance = null;
    public M4v4ClientMsgDropWeapon()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.DropWeapon;
    }
    public static M4v4ClientMsgDropWeapon getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgDropWeapon();
            return Instance;
        }
        return Instance;
    }

    public void SendWeaponDropToAllClient(int uuid,
        E_WeaponType weaponList_id, Vector3 vec)
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);

        reqmsg.Write(uuid);
        reqmsg.Write((int)weaponList_id);
        reqmsg.Write(vec.x);
        reqmsg.Write(vec.y);
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        if (xj_GameManager.getMe().GetMode()!=GameMode.M4v4)
        {
            return;
        }
        int uuid = msg.ReadInt32();
        WeaponModel_4v4 goex = WeaponMgr_4v4.getMe().FindWeaponModelById(uuid);
        // An existing model with this uuid ends handling before the rest is read, so a repeated
        // drop message never creates a second model.
        if (goex!=null)
        {
            return;
        }
        E_WeaponType weaponType = (E_WeaponType)msg.ReadInt32();
        
        Vector3 pos ;
        pos.x = msg.ReadFloat();
        pos.y = msg.ReadFloat();
        pos.z = 0;
      
        // The model goes on the z = 0 plane, rotated by Euler(0, 90, 0), the same pose
        // M4v4ClientMsgCreateWeaponModel uses.
        WeaponModel_4v4 go 
            = WeaponMgr_4v4.getMe().CreateWeaponModel(uuid, 
            weaponType, pos,Quaternion.Euler(0,90,0));
    }
}
