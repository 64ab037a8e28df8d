/*
 * Runs the room list panel. Start collects the RoomData slots, requests the list from
 * LoginServerMgr and polls updatePing every 0.1 seconds. UpdateRoomList stores a list it receives,
 * and updatePing then pings each room's master through p2pPing one at a time, tracking progress in
 * pingstate_master. Each reply updates that room's ping and redraws the slots with rooms sorted by
 * ping, so the list reorders as results arrive. Static ShowOrHide and getMe reach the single
 * instance through UIManager and ContextManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ui_roomlist : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    [HideInInspector]
    public QuickMacthBtn m_quickMacthBtn;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_roomlist");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    [HideInInspector]
    public int index;
    [HideInInspector]
    public RoomData[] roomdatas;

    List<roomInfo> m_pingRoomInfoList; //ping master服务器列表
    roomInfo m_curPingRoom = null;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            // Showing is refused while any of these panels is in the context stack.
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_creatRoom._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_Tutorial._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_settle._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_searchRoom._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_fightRoom._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_creatRoom._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_messageBox1._ReloadingRoomUIContext)
                || Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_messageBox2._ReloadingRoomUIContext) 
              )
            {
                return;
            }
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

            //停止Ping
            p2pPing.getMe().reset();

        }
    }

    public static ui_roomlist getMe()
    {

        // Returns null if the panel is not in the context stack or its object or component cannot
        // be found, so callers must check.
        if (!Singleton<ContextManager>.getMe()._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (parent == null)
            return null;
        ui_roomlist ui = parent.GetComponent<ui_roomlist>();
        if (ui == null)
            return null;
        return ui;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }
    
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public void OnDestroy()
    {
        
    }


    public void Start()
    {
        roomdatas = GetComponentsInChildren<RoomData>();
        m_quickMacthBtn = GetComponentInChildren<QuickMacthBtn>();

        index = 0;

        LoginServerMgr.getMe().returnRoomList();

        InvokeRepeating("updatePing", 0.0f, 0.1f);
    }


    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<UIManager>.Instance.HideTopUI();
            // Clearing flag2 stops creatroomlist from reopening the list while the player still
            // stands in its trigger.
            creatroomlist.flag2 = false;
        }
    }

    void updatePing()
    {
        //等待ping
        if (m_curPingRoom != null && m_curPingRoom.pingstate_master == 1)
        {
            return;
        }

        if (m_pingRoomInfoList == null)
            return;

        //进行ping操作
        foreach (roomInfo room in m_pingRoomInfoList)
        {

            // Picks the first room still at state 0 in list order, and rooms at 2 are skipped. For
            // example, states [2, 0, 0] send a ping to the second room only, and the next tick
            // waits for its reply.
            if (room.pingstate_master == 0)
            {
                room.pingstate_master = 1;
                m_curPingRoom = room;
                if (GetNetStyle.IsIpv6())
                    p2pPing.getMe().ping(m_curPingRoom.masterIp, m_curPingRoom.masterPort, Onp2pPingBtnback, true);
                else
                    p2pPing.getMe().ping(m_curPingRoom.masterIp, m_curPingRoom.masterPort, Onp2pPingBtnback, false);
                break;
            }

        }

    }

    public void Onp2pPingBtnback(long pingnum)
    {
        if (m_curPingRoom == null)
        {
            return;
        }

        if (m_curPingRoom.pingstate_master == 1)
        {
            m_curPingRoom.pingstate_master = 2;     //已经ping过了
        }

        // The lowest reply is kept, but any reply of 200 or more overwrites the value. From the
        // 1000 default, a reply of 45 gives 45, and a reply of 1500 gives 1500.
        if (pingnum < m_curPingRoom.ping)
        {
            m_curPingRoom.ping = pingnum;
        }

        if (pingnum >= 200)
        {
            m_curPingRoom.ping = pingnum;
        }

        // Clearing the current room lets the next updatePing tick start another ping, and the
        // stored list is then redrawn with the new value.
        m_curPingRoom = null;
        UpdateRoomListEx(m_pingRoomInfoList);
    }

    public void UpdateRoomList(List<roomInfo> _roomlists,bool clear = true)//刷新房间列表
    {
        // An empty list is drawn at once, which clears every slot. A non-empty list is drawn only
        // as ping replies come in.
        if (_roomlists.Count <= 0)
        {
            UpdateRoomListEx(_roomlists);
            return;
        }

        // Dropping the current room lets updatePing start on the new list at the next tick without
        // waiting on an earlier ping.
        m_curPingRoom = null;
        m_pingRoomInfoList = _roomlists;
    }

    public void UpdateRoomListEx(List<roomInfo> _roomlists)
    {
        
        // Slots are filled from 0 in ping order. With 5 slots and 3 rooms, slots 0–2 get data and
        // 3–4 are cleared. With more rooms than slots, the loop returns once every slot is used.
        index = 0;
        List<roomInfo> _roomInfos = HandleRoomlist(_roomlists);
        foreach (roomInfo roomInfo in _roomInfos)
        {
            if (index >= roomdatas.Length || _roomInfos == null)
            {
                return;
            }
            roomdatas[index].UpdateRoomDate(roomInfo.roomName, roomInfo.roomId, roomInfo.playerNum.ToString(), roomInfo.maxplaysize.ToString(), roomInfo.roomIcon,roomInfo.ping);
            ++index;
        }
        if (index <= roomdatas.Length)
        {
            for (int i = index; i < roomdatas.Length; ++i)
            {
                roomdatas[i].ClearRoomDate();
            }
        }
    }

    /// <summary>
    /// Returns the rooms ordered by rising ping and leaves the input list as it was. For example,
    /// pings A=120, B=45, C=1000 give B, A, C.
    /// </summary>
    public List<roomInfo> HandleRoomlist(List<roomInfo> _roomInfos)
    {
        List<roomInfo> _roomlists = new List<roomInfo>();
        List<long> _roomPings = new List<long>();
        foreach (roomInfo _roomInfo in _roomInfos)
        {
            _roomPings.Add(_roomInfo.ping);
        }
        _roomPings.Sort();
        _roomlists = getRoomList(_roomPings, _roomInfos);
        return _roomlists;
    }

    /// <summary>
    /// For each sorted ping, takes the first unused room with that ping from a copy and removes it.
    /// Equal pings therefore keep their original order and no room appears twice. The break right
    /// after Remove stops the foreach before it goes on.
    /// </summary>
    public List<roomInfo> getRoomList(List<long> _roomPings,List<roomInfo> _roomInfos)
    {
        List<roomInfo> l_roomlist = new List<roomInfo>();
        List<roomInfo> _roomInfos2 = new List<roomInfo>(_roomInfos);
        for (int i = 0;i<_roomPings.Count;++i)
        {
            foreach (roomInfo _roomInfo2 in _roomInfos2)
            {
                if (_roomInfo2.ping == _roomPings[i])
                {
                    l_roomlist.Add(_roomInfo2);
                    _roomInfos2.Remove(_roomInfo2);
                    break;
                }
            }
        }
        return l_roomlist;
    }

    /// <summary>
    /// Used around a refresh: this disables and fades the quick-match button under a status
    /// message, and SetCanPiPei hides the status and restores the button. Both need Start to have
    /// set m_quickMacthBtn.
    /// </summary>
    public void SetDontPiPei()
    {
        ui_netConnecting.setString("刷新列表中...");
        m_quickMacthBtn.DontClick();
    }
    public void SetCanPiPei()
    {
        ui_netConnecting.ShowOrHide(false);
        m_quickMacthBtn.CanClick();
    }
    
}
