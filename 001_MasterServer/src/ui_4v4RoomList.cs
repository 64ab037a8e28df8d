/*
 * Pages the 4v4 room list four rooms at a time over the room_4v4 slots under this panel. Start,
 * refresh and both page buttons ask the master server for the whole list with _4v4GetRoomList, and
 * updateroomlist, called with the reply, shows the current page's slice. Update redraws the page
 * label every frame from page and maxpage. Opening through ShowOrHide is refused while any of a
 * set of other panels is in the context stack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MasterServer;

public class ui_4v4RoomList : BaseUI
{
    #region 静态成员
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4v4RoomList");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    /// <summary>
    /// 显示关闭UI
    /// </summary>
    /// <param name="flag"></param>
    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            // Opening is skipped while any of these panels is in ContextManager's stack, so the
            // list never appears over them.
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_creatRoom._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_Tutorial._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_settle._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_searchRoom._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_fightRoom._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_creatRoom._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_messageBox1._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_messageBox2._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_4v4Pipei._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_chuangjian4v4._ReloadingRoomUIContext))
                return;
            if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_sousuo4v4._ReloadingRoomUIContext))
                return;
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            // Closing also resets p2pPing.
            p2pPing.getMe().reset();
        }
    }
    /// <summary>
    /// 获取当前UI对象
    /// </summary>
    /// <returns></returns>
    public static ui_4v4RoomList getMe()
    {
        // Returns null when the panel is not open or its object has no ui_4v4RoomList component.
        if (!Singleton<ContextManager>.getMe()._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            return null;
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType); 
        if (obj == null)
            return null;
        ui_4v4RoomList ui = obj.GetComponent<ui_4v4RoomList>();
        if (ui == null)
        {
            return null;
        }
        return ui;
    }
    #endregion
    void Awake()
    {
    }
    void Start()
    {
        shangyiye.onClick.AddListener(Shangyiye);
        xiayiye.onClick.AddListener(Xiayiye);
        chuangjian.onClick.AddListener(Chuangjian);
        sousuo.onClick.AddListener(Sousuo);
        close.onClick.AddListener(Onclose);
        shuaxin.onClick.AddListener(Shuaxin);
        quickenter.onClick.AddListener(onQuickEnter);
        MasterServer._4v4GetRoomList.getMe().send();
    }

    /// <summary>
    /// 更新房间列表
    /// </summary>
    /// <param name="lists"></param>
    public void updateroomlist(List<MasterServer._4v4roomInfo> lists)
    {
        // Slots are fetched here as well, in case OnEnter has not filled them yet.
        if (rooms == null)
            rooms = GetComponentsInChildren<room_4v4>();
        int count = lists.Count;
        if (count == 0)
        {
            maxpage = 1;
        }
        else
        {
            // maxpage is the count divided by 4 and rounded up, with 1 for an empty list; 9 rooms
            // give 2 full pages plus 1, so 3.
            maxpage = count % 4 == 0 ? count / 4 : count / 4 + 1;
        }
        // A page past the data falls back to page 1; with 8 rooms on page 3, 8 <= 8 so page 1 is
        // shown. This also catches Xiayiye going past the last page.
        if (count <= (page - 1) * 4)
            page = 1;
        // a is how many rooms remain from the start of this page; 9 rooms on page 3 give 1, so
        // slot 0 shows lists[8] and the other slots are cleared with null.
        int a = count - (page - 1) * 4;
        for (int i = 0; i < rooms.Length; i++)
        {
            if (i <= a - 1)
            {
                MasterServer._4v4roomInfo tmp = lists[(page - 1) * 4 + i];
                rooms[i].SetRoom4v4(tmp);
            }
            else
            {
                rooms[i].SetRoom4v4(null);
            }
        }
    }
    void Shangyiye()
    {
        // Clamped at 1; the page changes first and the list is requested again, and the new page
        // appears when the reply reaches updateroomlist.
        page--;
        if (page <= 1)
            page = 1;
        MasterServer._4v4GetRoomList.getMe().send();
    }
    void Xiayiye()
    {
        // No upper bound here; updateroomlist resets an out-of-range page to 1.
        page++;
        MasterServer._4v4GetRoomList.getMe().send();
    }
    void Chuangjian()
    {
        ui_chuangjian4v4.ShowOrHide(true);
    }
    void Sousuo()
    {
        ui_sousuo4v4.ShowOrHide(true);
    }
    void Onclose()
    {
        ShowOrHide(false);
    }
    /// <summary>
    /// 快速进入
    /// </summary>
    void onQuickEnter()
    {
        // Closes the list before sending the quick-match request.
        ShowOrHide(false);
        MasterServer._4v4Pipei.getMe().send();
    }
    void Shuaxin()
    {
        MasterServer._4v4GetRoomList.getMe().send();
    }

    void Update()
    {
        text.text = page + "/" + maxpage;
        // The previous-page button is disabled only on page 1.
        if (page == 1)
            shangyiye.interactable = false;
        else
            shangyiye.interactable = true;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Every entry collects the slots again and blanks them, so old rooms are not shown before
        // the next list arrives.
        rooms = GetComponentsInChildren<room_4v4>();
        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].NoRoom();
        }
    }

    #region 成员
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public InputField input;
    public Button testbtn;
    private room_4v4[] rooms;
    /// <summary>
    /// 上一页
    /// </summary>
    public Button shangyiye;
    /// <summary>
    /// 下一页
    /// </summary>
    public Button xiayiye;
    /// <summary>
    /// 创建
    /// </summary>
    public Button chuangjian;
    /// <summary>
    ///刷新
    /// </summary>
    public Button shuaxin;
    /// <summary>
    ///搜索
    /// </summary>
    public Button sousuo;
    /// <summary>
    ///快速进入
    /// </summary>
    public Button quickenter;
    private int page = 1;
    private int maxpage = 1;
    public Text text;
    /// <summary>
    /// 关闭
    /// </summary>
    public Button close;
    #endregion
}
