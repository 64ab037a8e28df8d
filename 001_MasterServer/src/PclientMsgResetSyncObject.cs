/*
 * Sends and applies the full list of network-synced object IDs in the scene. The sender writes the
 * message type, a count and that many 64-bit IDs. handle reads the same layout into
 * NetWorkplayerManager's m_PserverSyncObject, then asks the manager to reset its synced objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lidgren.Network;
using UnityEngine;
using MSCommon;

class PclientMsgResetSyncObject : basePClientMsg
{
    static PclientMsgResetSyncObject g_msglogin;
    public PclientMsgResetSyncObject()
    {
        m_e_type = DaluandouServerMessageType.client_logic_server_ResetObject;
    }
    public static PclientMsgResetSyncObject getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new PclientMsgResetSyncObject();
        }
        return g_msglogin;
    }

    public void SendAllNetworkSyncObjID(List<long> IdList)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(IdList.Count);
        for (int i = 0; i < IdList.Count; i++)
        {
            msg.Write(IdList[i]);
        }
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// The list is cleared before reading, so a received count of zero leaves it empty when
    /// ResetNetWorkSyncObj runs.
    /// </summary>
    public override void handle(NetIncomingMessage msg)
    {
        NetWorkplayerManager.getMe().m_PserverSyncObject.Clear();
      int count = msg.ReadInt32();
        for(int i = 0;i<count;i++)
        {
            long id = msg.ReadInt64();
            NetWorkplayerManager.getMe().m_PserverSyncObject.Add(id);
        }
        NetWorkplayerManager.getMe().ResetNetWorkSyncObj();
    }
}
