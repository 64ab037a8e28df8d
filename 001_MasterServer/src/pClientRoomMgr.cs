/*
 * Unity singleton component that survives scene loads and tracks the players in the current room,
 * keyed by play id. Players are created from skin prefabs, looked up, and destroyed one at a time
 * or all together. shutdown leaves the room and tears down messaging, the P2P peer, the room
 * server state, voice and the WebSocket client, then returns to the Home scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoomplayerMap : SerializableDictionary<int, player> { }

public class pClientRoomMgr : Singleton<pClientRoomMgr>
{
    public string m_MasterServerip;
    public string m_roomId = "001";
    public string m_RoomName = "房间名";
    public int m_MasterServerPort = 1;
    public int m_playsize = 1;
    public string m_OwerTouxiang = string.Empty;
    public string m_sceneName = "场景名";
    /// <summary>
    /// Maps play id to the player component. CreatePlayer and DeletePlayer keep it matched with the
    /// scene objects.
    /// </summary>
    public gameMap<int, player> m_roomplayerMap = new gameMap<int, player>();
    public pClientRoomMgr()
    {
    }
    public void shutdown(bool uistop = false)
    {
        // Leaving the room, resetting handlers and shutting down the P2P peer happen even in the
        // Home scene. The early return below skips the rest there, including clearing players and
        // m_roomId.
        LoginServerMgr.getMe().outRoom();
        clientMsgMgr.getMe().shutdown();
        masterServer_P2PMgr.getMe().shutdown(uistop);
        if (Singleton<ScenesMgr>.getMe().getCurSceneType() == E_SceneType.e_home_scene)
            return;
        if (getMySelf() != null)
        {
            if (getMySelf().m_CharactorNameShow != null)
            {
                getMySelf().m_CharactorNameShow.ShowHideHuangguang(false);
            }
        }

        for (int i = 0; i < m_roomplayerMap.Count; i++)
        {
            player currentPlayer = m_roomplayerMap.getDataByIndex(i);
            // Unity's bool conversion skips entries whose object has already been destroyed.
            if (currentPlayer)
            {
                currentPlayer.DestroySelf();
            }
        }
        m_roomplayerMap.Clear();
        PSERVER.pServerRoomMgr.getMe().shutdown();

        if (Singleton<ScenesMgr>.getMe().getCurSceneType() != E_SceneType.e_home_scene)
            Singleton<ScenesMgr>.getMe().chanageScene("pClientRoomMgr", "Home", E_SceneType.e_home_scene);

        Singleton<GvoiceMgr_DaLuanDou>.getMe().Shutdown();
        pclient.webSocketClient.getMe().shutdown();
        m_roomId = string.Empty;
    }
    public void Shutdownplayer()
    {
        for (int i = 0; i < m_roomplayerMap.Count; i++)
        {
            player currentPlayer = m_roomplayerMap.getDataByIndex(i);
            if (currentPlayer)
            {
                currentPlayer.DestroySelf();
            }
        }

        m_roomplayerMap.Clear();
    }
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }
    public player getMySelf()
    {
        return getPlayer(Account.getMe().getPlayId());
    }
    /// <summary>
    /// If the id already exists, the existing player is returned unchanged and the other arguments
    /// are ignored.
    /// </summary>
    public player CreatePlayer(int playid, int level = 0,string playPifu = "",string name = "",string touxiang="",bool _bComing_half = false)
    {
        player p = getPlayer(playid);
        if (p!= null)
        {
            return p;
        }
        GameObject o = null;

        string newskinPath = PlayerPrefabMgr.getMe().GetskinPath(playPifu);
        GameObject oldRes = Resources.Load<GameObject>(newskinPath);
        logMgr.log(newskinPath);
        // New players spawn at the origin, turned 90 degrees about the Y axis, and start in the
        // idle state.
        o = GameObject.Instantiate(oldRes, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
        p = o.GetComponent<player>();
        p.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_Idle);
        p.m_playid =(int) playid;
        p._bComing_half = _bComing_half;
        p.m_level = level;
        p.m_name = name;
        p.m_playPifu = playPifu;
        p.m_touxiang = touxiang;
        // Players are stored by the int play id, so getPlayer finds them by the same value.
        m_roomplayerMap.AddOrReplace(playid,p);
        return p;
    }
    public player getPlayer(int id)
    {
        player p = null;
        m_roomplayerMap.TryGetValue(id,out p);
        return p;
    }
    public int getPlayerNum()
    {
        return m_roomplayerMap.Count;
    }
    public player getNearPlayer(Vector3 pos)
    {
        // Players 10000 units or more from pos are never chosen. An empty map returns null.
        float dis = 10000;
        player t = null;
        for (int i = 0; i < m_roomplayerMap.Count; i++)
        {
            player p = m_roomplayerMap.getDataByIndex(i);
            float d = Vector3.Distance(p.transform.position, pos);
            if (d < dis)
            {
                dis = d;
                t = p;
            }
        }
        return t;
    }
    
    public void DeletePlayer(int id)
    {
        // An unknown id is a no-op.
        player p = getPlayer(id);
        if (p == null)
        {
            return;
        }
        p.DestroySelf();
        m_roomplayerMap.Remove(id);
    }
    /// <summary>
    /// Coroutine that activates go after two seconds.
    /// </summary>
    IEnumerator Delay(GameObject go)
    {
        yield return new WaitForSeconds(2);
        go.SetActive(true);
    }
}
