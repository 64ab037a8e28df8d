/*
 * Drives a map change. The sender first pushes the auto-map data through pServerMsgCreateAutoMap
 * and then sends the scene name. handle clears every room player's m_bComing_half flag, shuts down
 * the current players and starts an asynchronous scene load. When loading finishes,
 * OnLoadSceneCallback on a client reports back with pClientMsgChangeMapOver and spawns the ready
 * prefab, while the server instance stops there.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgChangeMap : basePClientMsg
{
    static pClientMsgChangeMap Instance = null;
    public pClientMsgChangeMap()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_ChangeMap;
    }

    public static pClientMsgChangeMap getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgChangeMap();
        }
        return Instance;
    }

    /// <summary>
    /// Always returns true. The map data message is sent before the scene-name message is written.
    /// </summary>
    public bool SendChangeMapMsgToAllClient(string senceName)
    {
        // 发送地图信息
        PSERVER.pServerMsgCreateAutoMap.getMe().SendMsgToClient();

        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(senceName);
        clientMsgMgr.getMe().Writtenpackage(msg);
        return true;
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        string senceName = msg.ReadString();

        gameMap<int, PSERVER.pServerRoomPlayer> maplit = PSERVER.pServerRoomMgr.getMe().m_roomplayerMap;
        for (int index = 0; index < maplit.Count; index++)
        {
            maplit.getDataByIndex(index).m_bComing_half = false;
        }

        logMgr.log("ChangeMapHandle ok" + senceName);
        Singleton<pClientRoomMgr>.getMe().Shutdownplayer();
        ChangeMapByAsync("ChangeMapHandle_client", senceName, OnLoadSceneCallback);
    }

    public bool ChangeMapByAsync(string chanagesceneType, string senceName, OnLoadSceneCallback _OnLoadSceneCallback)
    {
        ui_netConnecting.setString("切换场景中...");
        // The scene name is stored on pClientRoomMgr before the load is requested, with the
        // fight-room scene type.
        Singleton<pClientRoomMgr>.Instance.m_sceneName = senceName;
        Singleton<ScenesMgr>.Instance.chanageScene(chanagesceneType, senceName, E_SceneType.e_FightRoom, _OnLoadSceneCallback);

        return true;
    }

    public void OnLoadSceneCallback()
    {
        // The server instance ends here. Only clients report that the map change is over and show
        // the ready prefab at the origin.
        if (CommonConstants.isServer)
        {
            return;
        }
        pClientMsgChangeMapOver.getMe().SendMSgToPserver(Account.getMe().getPlayId());

        PrefabsMgr.getMe().createSpinePrefab("readGo", new Vector3(0, 0, 0), Quaternion.identity);

    }
}
