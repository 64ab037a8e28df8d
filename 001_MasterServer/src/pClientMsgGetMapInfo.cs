/*
 * Requests the room's current map and loads it. GetMap sends the local play id. handle() reads the
 * map name, touches the GvoiceMgr_DaLuanDou singleton, and starts an async map change that calls
 * OnLoadSceneCallback when loading ends.
 */
using UnityEngine;

using Lidgren.Network;


class pClientMsgGetMapInfo : basePClientMsg
{
    static pClientMsgGetMapInfo Instance = null;
    public pClientMsgGetMapInfo()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_getMapInfo;
    }

    public static pClientMsgGetMapInfo getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgGetMapInfo();
        }

        return Instance;
    }

    public bool GetMap()
    {
        logMgr.log("GetMap");
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write(PlayerMgr.getMySelfPlayId());

        clientMsgMgr.getMe().Writtenpackage(msg);

        return true;
    }


    public override void handle(NetIncomingMessage msg)
    {
        string mapname = msg.ReadString();
        logMgr.log("GetMapinfo ok" + mapname);

        // Called only for its side effect; the returned instance is not used.
        Singleton<GvoiceMgr_DaLuanDou>.getMe();

        pClientMsgChangeMap.getMe().ChangeMapByAsync("GetMapinfo", mapname, OnLoadSceneCallback);
    }

    public void OnLoadSceneCallback()
    {
        // Only clients go on to report the change as done, spawn the readGo prefab, and request
        // scene init and then player creation, in that order.
        if (CommonConstants.isServer)
            return;
        pClientMsgChangeMapOver.getMe().SendMSgToPserver(Account.getMe().getPlayId());
        PrefabsMgr.getMe().createSpinePrefab("readGo", Vector3.zero, Quaternion.identity);
        pClientInitScene.getMe().send();
        pClientMsgCreatePlayer.getMe().Send();
    }
}
