/*
 * Synchronises weapon pickup models. SendWeaponModelToAllClient broadcasts a model's id, its 2D
 * position, its weapon type and the id of its weapon-refresh spawner. On the receiving side,
 * handle moves an existing model, or creates a new one and attaches it to that spawner.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgCreateWeaponModel : base4v4ClientMsg
{
    static M4v4ClientMsgCreateWeaponModel Instance = null;
    public M4v4ClientMsgCreateWeaponModel()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.CreateWeaponModel;
    }
    public static M4v4ClientMsgCreateWeaponModel getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgCreateWeaponModel();
            return Instance;
        }
        return Instance;
    }
    public override void shutdown()
    {
        Instance = null;
    }

    public void SendWeaponModelToAllClient(int uuid,
        E_WeaponType weaponList_id,Vector3 vec, int weaponrefreshid)
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(uuid);
        reqmsg.Write(FloatToInt16(vec.x));
        reqmsg.Write(FloatToInt16(vec.y));
        reqmsg.Write((int)weaponList_id);
        reqmsg.Write(weaponrefreshid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        Vector3 pos;
        // Read order mirrors SendWeaponModelToAllClient: int uuid, two Int16 coordinates, int
        // weapon type, then int refresh id. The z coordinate is forced to 0.
        int uuid = msg.ReadInt32();
        pos.x = Int16ToFloat(msg.ReadInt16());
        pos.y = Int16ToFloat(msg.ReadInt16());
        pos.z = 0;
        E_WeaponType weaponType = (E_WeaponType)msg.ReadInt32();
        int weaponrefreshid = msg.ReadInt32();

        WeaponModel_4v4 goex
            = WeaponMgr_4v4.getMe().FindWeaponModelById(uuid);
        // A model already known under this uuid is only repositioned, so repeated broadcasts do
        // not spawn duplicates.
        if (goex)
        {
            goex.transform.position = pos;
            return;
        }
        
        WeaponModel_4v4 go
            = WeaponMgr_4v4.getMe().CreateWeaponModel(uuid, 
            weaponType, pos, Quaternion.Euler(0, 90, 0));
        if (go == null)
        {
            return;
        }
        NetworkSyncObject_4v4 refreshObj
            = NetObjMgr_4v4.getMe().GetNetSyncableObjectByID(weaponrefreshid);
        // If no spawner object with WeaponRefresh_4v4 exists, the new model stays unowned and its
        // destroy countdown starts.
        if (!refreshObj)
        {
            go.StartDestroyCount();
            return;
        }
        WeaponRefresh_4v4 weaponRefresh = refreshObj.gameObject.GetComponent<WeaponRefresh_4v4>();
        if (!weaponRefresh)
        {
            go.StartDestroyCount();
            return;
        }
        weaponRefresh.SetWeapon(go);
    }
}
