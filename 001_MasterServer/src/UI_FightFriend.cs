/*
 * Shows the friend list used for fights as a scroll list of FrightFriendGrid cells, limited to
 * friends whose state and identity are both 1. UpdateFriendLists clears visible cells and filters
 * BufferFriend's shared list. It instantiates extra cells when friends outnumber cells, then shows
 * and fills one cell per friend and sizes the scroll content. A cell counts as used when its
 * CanvasGroup alpha is 1, so FriendCount, Clear and the content height all depend on that alpha.
 * getMe returns null unless the panel's context is in ContextManager's stack.
 */
using System.Collections.Generic;
using Together;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗好友面板
/// </summary>
public class UI_FightFriend : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_fightFriendLists");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
  
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public ScrollRect scrollRect;
    public BG2_fight bg2;
    public GameObject unitFriendPrefabs;
    public Transform parent;
    public Button exit;
    public int CellLength;
    public int Spacing;

    /// <summary>
    /// Friends that passed the filter in the last UpdateFriendLists. UpdateSelectUI walks this many
    /// cells, so an update must have run first.
    /// </summary>
    private List<FriendData> filter;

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

    public static UI_FightFriend getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject curUi = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        var script = curUi.GetComponent<UI_FightFriend>();
        return script;
    }

    /// <summary>
    /// Counts cells whose alpha is exactly 1, that is, cells filled by the last update.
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

    /// <summary>
    /// Re-queried on every access, including inactive children. Loops that index it therefore
    /// search the content again on each read.
    /// </summary>
    public FrightFriendGrid[] FriendGrids { get { return scrollRect.content.GetComponentsInChildren<FrightFriendGrid>(true); } }

    public int GridCount { get { return FriendGrids.Length; } }

    void Start()
    {
        exit.onClick.AddListener(onexitClick);
    }

    /// <summary>
    /// All cells start non-clickable until a friend is assigned to them.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < FriendGrids.Length; i++)
        {
            FriendGrids[i].GetComponent<Button>().interactable = false;
        }
    }

    void onexitClick()
    {
        ShowOrHide(false);
    }

    void SetContentLength()
    {
        // Leaves room for one extra cell beyond the shown friends. For example, CellLength 100,
        // Spacing 10 and 3 friends give a height of 440.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (FriendCount + 1));
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void UpdateFriendLists()
    {
        Clear();
        List<FriendData> frendlist = BufferFriend.getMe().FriendLists;
        // The filter is replaced before the early returns, so UpdateSelectUI sees an empty list
        // when nothing matches.
        filter = new List<FriendData>();

        if (frendlist.Count == 0)
        {
            Debug.Log("没有好友");
            return;
        }

        for (int i = 0; i < frendlist.Count; i++)
        {
            if (frendlist[i].state == 1 && frendlist[i].identity == 1)
            {
                filter.Add(frendlist[i]);
            }

        }

        if (filter.Count == 0)
        {
            Debug.Log("没有在线好友");
            return;
        }

        if (filter.Count <= GridCount)//当前存储数量不大于gird数  直接显示
        {
            for (int i = 0; i < filter.Count; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 1.0f;
                FriendGrids[i].GetComponent<Button>().interactable = true;
            }
            for (int i = filter.Count; i < GridCount; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 0.0f;
                FriendGrids[i].GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            // For example, 7 matching friends and 5 cells instantiate 2 more under parent, before
            // the loop shows the first 7 cells.
            int count = filter.Count - GridCount;
            AddFriendGrid(count);
            for (int i = 0; i < filter.Count; i++)
            {
                FriendGrids[i]._CanvasGroup.alpha = 1.0f;
                FriendGrids[i].GetComponent<Button>().interactable = true;
            }

        }

        SetFriendGrid(filter);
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
            GameObject.Instantiate(unitFriendPrefabs, parent);

        }
    }



    /// <summary>
    /// Fills cell i with friend i, matching the order in which UpdateFriendLists made those cells
    /// visible.
    /// </summary>
    void SetFriendGrid(List<FriendData> _temp)
    {
        for (int i = 0; i < _temp.Count; i++)
        {
            FrightFriendGrid grid = FriendGrids[i];
            grid.SetFriendGrid(_temp[i]);
        }
    }

    /// <summary>
    /// Turns on the select marker of the passed cell and turns it off for the others, among the
    /// first filter.Count cells.
    /// </summary>
    public void UpdateSelectUI(FrightFriendGrid grid)
    {
        for (int i = 0; i < filter.Count; i++)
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
    /// <summary>
    /// Hides and empties only the first FriendCount cells. The count is taken before the loop
    /// because hiding changes it, and visible cells are the leading ones, as UpdateFriendLists
    /// arranges.
    /// </summary>
    public void Clear()
    {
        int count = FriendCount;
        for (int i = 0; i < count; i++)
        {
            FriendGrids[i]._CanvasGroup.alpha = 0.0f;
            FriendGrids[i].m_FriendDate = null;
            FriendGrids[i].GetComponent<Button>().interactable = false;
        }
    }

    public void ShowOrHideBG2(bool flag, FriendData data)
    {
        bg2.gameObject.SetActive(flag);
        // The friend data is passed to bg2 even when the panel is being hidden.
        bg2.GetComponent<BG2_fight>().SetFriend(data);
    }

}

/// <summary>
/// Lazily created holder of the friend list that both friend panels read, so both see the same
/// entries.
/// </summary>
public class BufferFriend
{
    private static BufferFriend instance;
    public List<FriendData> FriendLists = new List<FriendData>();

    public static BufferFriend getMe()
    {
        if (instance == null)
        {
            instance = new BufferFriend();
        }
        return instance;
    }
}
