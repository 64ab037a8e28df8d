/*
 * Applies server position and rotation updates to networked objects. handle decodes an id, x and
 * y, and a quaternion. It stores them as the object's m_EndPos and m_EndRot targets instead of
 * moving its transform directly.
 */
using UnityEngine;
using Lidgren.Network;
internal class M4v4ClientMsgOBjSync : base4v4ClientMsg
{
    static M4v4ClientMsgOBjSync g_msglogin = null;
    public M4v4ClientMsgOBjSync()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_ObjectUpdate;
    }
    public static M4v4ClientMsgOBjSync getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgOBjSync();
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
        Quaternion rot = Quaternion.identity;
        int ID = msg.ReadInt32();
        pos.x = Int16ToFloat(msg.ReadInt16());
        pos.y = Int16ToFloat(msg.ReadInt16());
        // The quaternion arrives in w, x, y, z order, unlike the x, y, z, w order of the
        // bullet-effect message; the position's z stays 0.
        rot.w = Int16ToFloat(msg.ReadInt16());
        rot.x = Int16ToFloat(msg.ReadInt16());
        rot.y = Int16ToFloat(msg.ReadInt16());
        rot.z = Int16ToFloat(msg.ReadInt16());
        NetworkSyncObject_4v4 _obj 
            = NetObjMgr_4v4.getMe().GetNetSyncableObjectByID(ID);
        if (!_obj)
        {
            return;
        }
        _obj.m_EndPos = pos;
        _obj.m_EndRot = rot;
    }
}
