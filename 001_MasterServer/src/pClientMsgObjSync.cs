/*
 * Syncs the 2D position and rotation of network objects keyed by an int index. The sender packs x,
 * y and the quaternion w, x, y, z through FloatToInt16. The receiver unpacks them in the same
 * order, leaves z at zero, and queues the pose on the matching entry of
 * m_SyncableObjectsInCurSence.
 */
using UnityEngine;
using Lidgren.Network;


class pClientMsgOBjSync : basePClientMsg
{

    static pClientMsgOBjSync g_msglogin = null;
    public pClientMsgOBjSync()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjectUpdate;
    }
    
    public static pClientMsgOBjSync getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgOBjSync();
        }

        return g_msglogin;
    }

    public void SendObjectUpdateToGrounp(int index, Vector2 position, Quaternion rot)
    {
        NetOutgoingMessage msg = createOutMessage();
        // A null message from createOutMessage means nothing is sent.
        if (msg == null)
            return;
        msg.Write((short)m_e_type);
        msg.Write(index);
        msg.Write(FloatToInt16(position.x));
        msg.Write(FloatToInt16(position.y));

        msg.Write(FloatToInt16(rot.w));
        msg.Write(FloatToInt16(rot.x));
        msg.Write(FloatToInt16(rot.y));
        msg.Write(FloatToInt16(rot.z));

        clientMsgMgr.getMe().Writtenpackage(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {
        Vector3 position = Vector3.zero;
        Quaternion rot = Quaternion.identity;
        int index = (int)msg.ReadInt32();
        position.x = Int16ToFloat(msg.ReadInt16());
        position.y = Int16ToFloat(msg.ReadInt16());

        rot.w = Int16ToFloat(msg.ReadInt16());
        rot.x = Int16ToFloat(msg.ReadInt16());
        rot.y = Int16ToFloat(msg.ReadInt16());
        rot.z = Int16ToFloat(msg.ReadInt16());

        // Updates are dropped, after the payload has been read, for an index that is not in the
        // current scene's table or whose entry is a destroyed or null object.
        if (!Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence.ContainsKey(index))
            return;
        if (!Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence[index])
            return;

        NetworkSyncObject pl = Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence[index];
        NetworkSyncObject.NetworkPositionPackage nm = new NetworkSyncObject.NetworkPositionPackage()
        {
            Position = position,
            rot = rot,
        };
        pl.AddOBjPosition(nm);
    }


}
