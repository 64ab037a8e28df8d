using Lidgren.Network;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Lazily created registry of the room's Player_4v4 objects, keyed by player id. CreatePlayer
/// instantiates a skinned prefab and registers it. ResurgencePlayer destroys a player and recreates
/// it at its team's birth position. getPlayer and DeletePlayer look up players by id, and shutdown
/// and Shutdownplayer destroy every player and empty the map.
/// </summary>
public class p4v4ClientRoomMgr
{
    public string m_MasterServerip;
    static p4v4ClientRoomMgr g_msglogin = null;
    public string m_roomId = "001";
    public string m_RoomName = "房间名";
    public string m_OwerTouxiang = string.Empty;
    public int m_playsize = 1;
    public int m_MasterServerPort = 1;
    public gameMap<int, Player_4v4> m_roomplayerMap = new gameMap<int, Player_4v4>();

    public p4v4ClientRoomMgr() { }

    public static p4v4ClientRoomMgr getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new p4v4ClientRoomMgr();
        }
        return g_msglogin;
    }
    public void shutdown(bool uistop = false)
    {
        for (int i = 0; i < m_roomplayerMap.Count; i++)
        {
            Player_4v4 player = m_roomplayerMap.getDataByIndex(i);
            // Unity's bool conversion skips entries whose objects have already been destroyed.
            if (player)
            {
                player.DestroySelf();
            }

        }
        m_roomplayerMap.Clear();
    }
    public void Shutdownplayer()
    {
        for (int i = 0; i < m_roomplayerMap.Count; i++)
        {
            Player_4v4 player = m_roomplayerMap.getDataByIndex(i);
            if (player)
            {
                player.DestroySelf();
            }

        }
        m_roomplayerMap.Clear();
    }
    public Player_4v4 getMySelf()
    {
        return getPlayer(Account.getMe().getPlayId());
    }




    /// <summary>
    /// CreatePlayer does nothing new for an id that is already present: it returns the existing
    /// player, so a repeated create message does not spawn duplicates. New players spawn rotated
    /// 90° about Y and start in the idle state. For the local player, any leftover death-mask UI is
    /// removed.
    /// </summary>
    public Player_4v4 CreatePlayer(int playid, int level, string name, string touxiang, string pifu, ETeam eTeam, Vector3 pos)
    {
        Player_4v4 m_netplayer = getPlayer(playid);
        if (m_netplayer != null)
        {
            return m_netplayer;
        }

        GameObject childobj = null;
        string path = PlayerPrefabMgr.getMe().GetskinPath(pifu);
        childobj = MonoBehaviour.Instantiate(Resources.Load<GameObject>(path), pos, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
        m_netplayer = childobj.GetComponent<Player_4v4>();
        m_netplayer.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_Idle);
        m_netplayer.m_playid = playid;
        m_netplayer.m_level = level;
        m_netplayer.m_name = name;

        m_netplayer.m_playPifu = pifu;
        m_netplayer.m_touxiang = touxiang;
        m_netplayer.m_team = eTeam;
        m_roomplayerMap.AddOrReplace(playid, m_netplayer);
        if (playid == Account.getMe().getPlayId())
        {
            UI_PlayerDeathMask m_ui_PlayerDeathMask = Singleton<UIManager>.getMe().Canvas.GetComponentInChildren<UI_PlayerDeathMask>();
            if (m_ui_PlayerDeathMask)
            {
                GameObject.Destroy(m_ui_PlayerDeathMask.gameObject);
            }
        }
        return m_netplayer;
    }
    /// <summary>
    /// The level, name, avatar, skin and team are copied before DestroySelf, so the recreated
    /// player keeps them. Returns null for an unknown id.
    /// </summary>
    public Player_4v4 ResurgencePlayer(int playid)
    {
        Player_4v4 player = getPlayer(playid);
        if (player == null)
        {
            return null;
        }
        int level = player.m_level;
        string name = player.m_name;
        string touxiang = player.m_touxiang;
        string pifu = player.m_playPifu;

        ETeam player_eTeam = player.m_team;

        player.DestroySelf();
        Vector3 birthPos = SingletonCurScene<M4v4Mgr>.getMe().GetBirthPos(player_eTeam);
        Player_4v4 m_netplayer = CreatePlayer(playid, level, name, touxiang, pifu, player_eTeam, birthPos);
        if (m_netplayer == null)
        {
            return m_netplayer;
        }

        // Half a second after recreation, the position is set to birthPos again through the
        // player's position component.
        Singleton<TimerMgr>.getMe().CreateTimer(() =>
        {
            m_netplayer.m_PlayerSetPositon.SetPositon(birthPos);
        }, 0.5f, 1);

        return m_netplayer;
    }


    /// <summary>
    /// Returns null when the id is not registered, which every caller here checks.
    /// </summary>
    public Player_4v4 getPlayer(int id)
    {
        Player_4v4 player;
        m_roomplayerMap.TryGetValue(id, out player);
        return player;
    }
    /// <summary>
    /// Unknown ids are ignored. Otherwise the object is destroyed before its entry is removed.
    /// </summary>
    public void DeletePlayer(int id)
    {
        Player_4v4 player = getPlayer(id);
        if (player == null)
        {
            return;
        }
        player.DestroySelf();
        m_roomplayerMap.Remove(id);
    }
}
