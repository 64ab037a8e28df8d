/*
 * Keeps the set of objects the server synchronises. SendAllNetworkSyncObjID writes an Int32 count
 * and then each id. handle replaces m_PserverSyncObject on NetObjMgr_4v4 with the ids it reads,
 * then calls ResetNetWorkSyncObj.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;
using System.Collections.Generic;

class M4v4ClientMsgResetSyncObject : base4v4ClientMsg
{

    static M4v4ClientMsgResetSyncObject g_msglogin;



    public M4v4ClientMsgResetSyncObject()
    {
        m_e_type = Mode4v4ServerMessageType.ResetSyncObject;
    }

    public static new M4v4ClientMsgResetSyncObject getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgResetSyncObject();
        }
        return g_msglogin;
    }

    public void SendAllNetworkSyncObjID(List<int> IdList)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write((Int32)IdList.Count);
        for (int i = 0; i < IdList.Count; i++)
        {
            msg.Write((Int32)IdList[i]);
        }
        // Sent through sendToServer, not through p4v4ClientMsgMgr.Writtenpackage as the other
        // messages are.
        sendToServer(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {
        // Cleared first, so the received ids fully replace the old ones; a count of 0 leaves the
        // set empty and still triggers the reset.
        Singleton<NetObjMgr_4v4>.getMe().m_PserverSyncObject.Clear();
        int objcount = msg.ReadInt32();
        for (int i = 0; i < objcount; i++)
        {
            int uuid = msg.ReadInt32();
            Singleton<NetObjMgr_4v4>.getMe().m_PserverSyncObject.Add(uuid);
        }
        Singleton<NetObjMgr_4v4>.getMe().ResetNetWorkSyncObj();
    }
}
