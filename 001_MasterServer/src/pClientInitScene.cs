/*
 * Lets a client request the current scene state. send writes the type and the local play ID. On
 * receipt, only an instance with CommonConstants.isServer set responds. It re-announces every
 * dropped weapon and each synced object's full state, then sends the list of synced object IDs. It
 * then runs the oBJStateSync hook and sends the player-creation and pClientMsgHuangguan messages.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;

class pClientInitScene : basePClientMsg
{
    static pClientInitScene Instance = null;
    public delegate void Delegate();
    /// <summary>
    /// Optional callback that runs after the synced-object messages are sent and before the player
    /// and pClientMsgHuangguan messages; when it is null, it is skipped.
    /// </summary>
    public pClientInitScene.Delegate oBJStateSync;
    public pClientInitScene()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_InitMap;
    }
    public static pClientInitScene getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientInitScene();
        }
        return Instance;
    }

    public void send()
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(PlayerMgr.getMySelfPlayId());
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        handleServer(msg);
    }
    public void handleServer(NetIncomingMessage msg)
    {
        // Instances that are not the server ignore the request; the play ID written by send is not
        // read here.
        if (!CommonConstants.isServer)
        {
            return; 
        }
        foreach (KeyValuePair<long, WeaponBase> kv in WeaponMgr.getMe().m_WeaponBaseMap)
        {
            WeaponBase weaponbase = kv.Value;
            pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(weaponbase.m_uuid, weaponbase.m_WeaponType, weaponbase.transform.position);
        }
        List<long> IdList = new List<long>();
        // IDs are gathered in the same pass that sends each object's state, so the ID list sent
        // afterwards matches the objects just described.
        foreach (KeyValuePair<long, NetworkSyncObject> kv in new List<KeyValuePair<long, NetworkSyncObject>>(Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence))
        {
            if (kv.Value == null)
            {
                Singleton<NetWorkplayerManager>.Instance.m_SyncableObjectsInCurSence.Remove(kv.Key);
                continue;
            }

            NetworkSyncObject target = kv.Value;
            target.SendNewObjectStatePackage(true);
            IdList.Add(kv.Key);
        }
        PclientMsgResetSyncObject.getMe().SendAllNetworkSyncObjID(IdList);

        if (oBJStateSync != null)
        {
            oBJStateSync();
        }

        pClientMsgCreatePlayer.getMe().Send();
        pClientMsgHuangguan.getMe().sendHuangguan();
    }
}
