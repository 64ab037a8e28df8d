/*
 * Brings a client up to date when it reports that its scene is ready. send passes the local play
 * id to the server. On the server, handleServer rebroadcasts every weapon model as a drop and
 * pushes a full state package for each live sync object. It then announces the list of their ids,
 * runs the optional oBJStateSync hook and sends the create-player message.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;

internal class M4v4ClientMsgInitScene : base4v4ClientMsg
{
    static M4v4ClientMsgInitScene Instance = null;
    public M4v4ClientMsgInitScene()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.initscene;
    }
    public static M4v4ClientMsgInitScene getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgInitScene();
            return Instance;
        }
        return Instance;
    }

   
    public void send()
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(PlayerMgr.getMySelfPlayId());
        sendToServer(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        handleServer(msg);
    }
    /// <summary>
    /// oBJStateSync is an optional hook, invoked after object states have been pushed and before
    /// players are created.
    /// </summary>
    public delegate void Delegate();
    public Delegate oBJStateSync;
    public void handleServer(NetIncomingMessage msg)
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        foreach (KeyValuePair<int, WeaponModel_4v4> var
            in WeaponMgr_4v4.getMe().m_WeaponBaseMap)
        {
            WeaponModel_4v4 tank = var.Value;
            M4v4ClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(
                    tank.m_uuid, tank.m_WeaponType, tank.transform.position);
        }
        List<int> ids = new List<int>();
        List<int> nullKeys = new List<int>();
        foreach (KeyValuePair<int, NetworkSyncObject_4v4> var
            in NetObjMgr_4v4.Instance.m_SyncableObjectsInCurSence)
        {
            // Null entries are collected and removed after the loop so the map is not modified
            // while it is being iterated. Their ids are left out of the list sent to clients.
            if (var.Value == null)
            {
                nullKeys.Add(var.Key);
                continue;
            }
            NetworkSyncObject_4v4 tank = var.Value;
            tank.SendNewObjectStatePackage(true);
            ids.Add(var.Key);
        }
        foreach (int key in nullKeys)
        {
            NetObjMgr_4v4.Instance.m_SyncableObjectsInCurSence.Remove(key);
        }
        M4v4ClientMsgResetSyncObject.getMe().SendAllNetworkSyncObjID(ids);
        if (oBJStateSync != null)
        {
            oBJStateSync();
        }
        M4v4ClientMsgCreatePlayer.getMe().Send();//创建玩家，但是玩家发射子弹需要等待网络对象加载完成
        M4v4ClientMsgCreatePlayer.getMe().Send();
    }

}
