/*
 * Lists every friend from BufferFriend as FriendGrid cells in a scrollable panel and offers adding
 * friends up to a cap. UpdateFriendLists clears used cells and grows the pool from the prefab when
 * the list outgrows it. It then marks one cell per friend visible and clickable, fills them in
 * order and resizes the content. Visibility is tracked by CanvasGroup alpha, which FriendCount
 * reads to enforce the limit when adding. getMe returns null while the panel's context is not on
 * the stack.
 */
using System.Collections.Generic;
using Together;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友面板
/// </summary>
public class UI_Friend : BaseUI
{

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Friend");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);


    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public ScrollRect scrollRect;
    public GameObject unitFriendPrefabs;
    public GameObject BG2;
    public Transform parent;
    public Button AddFriend;
    public Button exit;
    public int CellLength;
    public int Spacing;
    public FriendData curFriendData;

    /// <summary>
    /// Friend count at which the add-friend dialog is refused.
    /// </summary>
    public int uplimit = 100;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);

        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

        }

    }
    public static UI_Friend getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject curUi = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        var script = curUi.GetComponent<UI_Friend>();
        return script;
    }

    /// <summary>
    /// Counts cells whose alpha is exactly 1. This is the number of visible friends, not the
    /// buffered list's length.
    /// </summary>
    public int FriendCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < FriendGrids.Length; i++)
            {
                if (FriendGrids[i]._CanvasGroup.alpha == 1)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public FriendGrid[] FriendGrids { get { return scrollRect.content.GetComponentsInChildren<FriendGrid>(true); } }

    public int GridCount { get { return FriendGrids.Length; } }

    void Awake()
    {
        for (int i = 0; i < FriendGrids.Length; i++)
        {
            FriendGrids[i].GetComponent<Button>().interactable = false;
        }
    }
    void Start()
    {
        exit.onClick.AddListener(OnExit);
        AddFriend.onClick.AddListener(onAddFriendClick);
    }

    void onAddFriendClick()
    {

        // Because the check uses ==, it blocks only when exactly uplimit cells are shown. With 100
        // shown, the message box opens instead of the add dialog.
        if (FriendCount == uplimit)
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("你已达好友上限");
            return;
        }

        UI_AddFriend.ShowOrHide(true);

    }

    void OnExit()
    {
        ShowOrHide(false);
    }

    void SetContentLength()
    {
        // Leaves room for one extra slot. For example, 10 friends with CellLength 80 and Spacing
        // 20 give 1100.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (FriendCount + 1));
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void UpdateFriendLists()
    {
        Clear();
        List<FriendData> frendlist = BufferFriend.getMe().FriendLists;
        if (frendlist.Count == 0)
        {
            Debug.Log("没有好友");
            return;
        }

        // No filtering here: every buffered entry gets a cell.
        if (frendlist.Count <= GridCount)//当前存储数量不大于gird数  直接显示
        {
            for (int i = 0; i < frendlist.Count; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 1.0f;
                FriendGrids[i].GetComponent<Button>().interactable = true;
            }
            for (int i = frendlist.Count; i < GridCount; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 0.0f;
                FriendGrids[i].GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            // New cells are created non-clickable; the loop below then enables the first
            // frendlist.Count cells.
            int count = frendlist.Count - GridCount;
            AddFriendGrid(count);
            for (int i = 0; i < frendlist.Count; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 1.0f;
                FriendGrids[i].GetComponent<Button>().interactable = true;
            }

        }

        SetFriendGrid(frendlist);
        SetContentLength();

    }
    /// <summary>
    /// 依据需求再生成
    /// </summary>
    /// <param name="_count"></param>
    void AddFriendGrid(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            GameObject go = GameObject.Instantiate(unitFriendPrefabs, parent);
            // Keeps a fresh cell from being clicked before it holds data.
            go.GetComponent<Button>().interactable = false;
        }
    }



    void SetFriendGrid(List<FriendData> _temp)
    {
        for (int i = 0; i < _temp.Count; i++)
        {
            FriendGrid grid = FriendGrids[i];
            grid.SetFriendGrid(_temp[i]);
        }
    }

    public void Clear()
    {
        // The count is read once because hiding cells lowers FriendCount during the loop.
        int count = FriendCount;
        for (int i = 0; i < count; i++)
        {
            FriendGrids[i]._CanvasGroup.alpha = 0.0f;
            FriendGrids[i].m_FriendDate = null;
            FriendGrids[i].GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Walks the full buffered list length rather than only the visible cells.
    /// </summary>
    public void UpdateSelectUI(FriendGrid grid)
    {
        for (int i = 0; i < BufferFriend.getMe().FriendLists.Count; i++)
        {
            if (FriendGrids[i].Equals(grid))
            {
                FriendGrids[i].select.SetActive(true);
            }
            else
            {
                FriendGrids[i].select.SetActive(false);

            }
        }

    }

    public void ShowOrHideBG2(bool flag, FriendData data)
    {
        this.BG2.SetActive(flag);
        // The friend data is passed to BG2 even when the panel is being hidden.
        this.BG2.GetComponent<BG2>().SetFriend(data);

    }

}
