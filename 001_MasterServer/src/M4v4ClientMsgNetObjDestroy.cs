/*
 * Destroys a networked object on the client when the server names its id; ids not present in
 * NetObjMgr_4v4 are ignored.
 */
using UnityEngine;
using Lidgren.Network;

public class M4v4ClientMsgNetObjDestroy : base4v4ClientMsg
{
    static M4v4ClientMsgNetObjDestroy g_msglogin = null;
    public M4v4ClientMsgNetObjDestroy()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_ObjDestroy;
    }
    public static M4v4ClientMsgNetObjDestroy getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgNetObjDestroy();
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
        int ID = msg.ReadInt32();
        NetworkSyncObject_4v4 _obj
            = NetObjMgr_4v4.getMe().GetNetSyncableObjectByID(ID);
        if (!_obj)
        {
            return;
        }
        // The tag is cleared first so lookups by tag no longer match the object before DestroyOn
        // removes it with delay 0.
        _obj.gameObject.tag = "Untagged";
        DestroyOn.DestroyOnTime(_obj.gameObject,0);
    }
}
