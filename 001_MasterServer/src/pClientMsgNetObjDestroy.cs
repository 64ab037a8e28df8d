/*
 * Broadcasts the removal of a network-synced object and, on receipt, destroys the local copy after
 * the given delay.
 */
using UnityEngine;
using System;
using Lidgren.Network;


public class pClientMsgNetObjDestroy : basePClientMsg
{
    static pClientMsgNetObjDestroy g_msglogin = null;
    public pClientMsgNetObjDestroy()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ObjDestroy;
    }

    public static pClientMsgNetObjDestroy getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgNetObjDestroy();
        }

        return g_msglogin;
    }

    public void SendObjDestroyMsgToPserver(Int64 uuid, float time = 0)
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        // The id goes out as a 32-bit int and the delay as a byte, which drops any fraction (2.7
        // becomes 2); handle() reads them back as Int32 and byte.
        msg.Write((Int32)uuid);

        msg.Write((byte)time);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {
        Int64 index = msg.ReadInt32();
        int time = msg.ReadByte();
        NetworkSyncObject _syncobj = Singleton<NetWorkplayerManager>.getMe().GetNetSyncableObjectByID(index);
        if (!_syncobj)
            return;

        // Retagging first means tag lookups stop matching the object while it waits to be
        // destroyed.
        _syncobj.gameObject.tag = "Untagged";
        DestroyOn.DestroyOnTime(_syncobj.gameObject, time);
    }
}
