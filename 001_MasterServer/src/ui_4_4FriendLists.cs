/*
 * Friend picker opened from the 4v4 room. UpdateFriendLists takes the buffered friend list and
 * keeps entries with state 1 and identity 1. It shows that many grids in the scroll view, creating
 * extra grids from the prefab when there are too few, then fills them and resizes the content. A
 * grid counts as shown when its CanvasGroup alpha is 1 and its button is interactable, and
 * FriendCount, Clear and UpdateSelectUI all depend on that. The static ShowOrHide and getMe reach
 * the single instance through UIManager and ContextManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_4_4FriendLists : BaseUI
{
    /// <summary>
    /// 脱离房间的动画
    /// </summary>
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public ScrollRect scrollRect;

    public BG2_4v4 bg2;

    public GameObject unitFriendPrefabs;

    public Transform parent;

    public Button exit;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4_4FriendLists");

    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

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

    /// <summary>
    /// Returns null when the context is not on the context stack, so callers must check the result
    /// before using it.
    /// </summary>
    public static ui_4_4FriendLists getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject kk = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_4_4FriendLists me = kk.GetComponent<ui_4_4FriendLists>();
        return me;
    }


    /// <summary>
    /// 好友格子形状
    /// </summary>
    public int CellLength;

    /// <summary>
    /// 好友格子间距
    /// </summary>
    public int Spacing;

    /// <summary>
    /// 可绘制Grid数量(动态添加)
    /// </summary>
    public int FriendCount
    {
        // Counts the grids whose alpha is exactly 1. The value is recomputed on every read.
        get
        {
            int sum = 0;
            for (int i = 0; i < FriendGrids.Length; i++)
            {
                if (FriendGrids[i]._CanvasGroup.alpha == 1)
                    sum++;
            }
            return sum;
        }
    }

    /// <summary>
    /// 获取FriendGrid
    /// </summary>
    public FrightFriendGrid_4v4[] FriendGrids
    {
        // The grids are queried afresh on every access, inactive children included. Callers index
        // this property repeatedly inside loops.
        get
        {
            return scrollRect.content.GetComponentsInChildren<FrightFriendGrid_4v4>(true);
        }
    }

    public int GridCount
    {
        get
        {
            return FriendGrids.Length;
        }
    }

    /// <summary>
    /// 筛选出来的好友列表
    /// </summary>
    private List<FriendData> filter;

    void Start()
    {
        exit.onClick.AddListener(onexitClick);
    }

    /// <summary>
    /// Every grid starts non-clickable until UpdateFriendLists enables the ones in use.
    /// </summary>
    private void Awake()
    {
        for (int x = 0; x < FriendGrids.Length; x++)
        {
            FriendGrids[x].GetComponent<Button>().interactable = false;
        }
    }

    private void onexitClick()
    {
        ShowOrHide(false);
    }
    /// <summary>
    /// 设置Content尺寸
    /// </summary>
    private void SetContentLength()
    {
        // The height is one cell plus spacing for each shown friend, plus one extra row. For
        // example, CellLength 100, Spacing 10 and 3 shown friends gives 110 × 4 = 440.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (FriendCount + 1));
    }

    public void UpdateFriendLists()
    {
        // Clear runs first. On an empty or fully filtered list the method therefore returns after
        // hiding grids, without resizing the content.
        Clear();
        List<FriendData> temp = BufferFriend.getMe().FriendLists;
        // filter is replaced on each call. UpdateSelectUI walks it to know how many grids to
        // touch.
        filter = new List<FriendData>();
        if (temp.Count == 0)
        {
            Debug.Log("没有好友");
            return;
        }

        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].state == 1 && temp[i].identity==1)
            {
                filter.Add(temp[i]);
            }
        }

        if (filter.Count == 0)
        {
            Debug.Log("没有在线好友");
            return;
        }

        if (filter.Count <= GridCount)
        {
            for (int x = 0; x < filter.Count; x++)
            {
                FriendGrids[x]._CanvasGroup.alpha = 1;
                FriendGrids[x].GetComponent<Button>().interactable = true;
            }

            for (int y = filter.Count; y < GridCount; y++)
            {
                FriendGrids[y]._CanvasGroup.alpha = 0;
                FriendGrids[y].GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            // Enough grids are instantiated to cover the shortfall: 7 matches with 5 grids adds 2.
            int _addcount = filter.Count - GridCount;
            AddFriendGrid(_addcount);

            for (int x = 0; x < filter.Count; x++)
            {
                FriendGrids[x]._CanvasGroup.alpha = 1;
                FriendGrids[x].GetComponent<Button>().interactable = true;
            }
        }

        SetFriendGrid(filter);

        SetContentLength();
    } 

    private void AddFriendGrid(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            Instantiate(unitFriendPrefabs, parent);
        }
    }

    /// <summary>
    /// 为Grid绘制好友信息
    /// </summary>
    /// <param name="_temp"></param>
    private void SetFriendGrid(List<FriendData> _temp)
    {
        // Grid i receives friend i, so the grid order must match the order of the grids shown
        // above.
        for (int i = 0; i < _temp.Count; i++)
        {
            FrightFriendGrid_4v4 _Grid = FriendGrids[i];
            _Grid.SetFriendGrid(_temp[i]);
        }
    }

    /// <summary>
    /// 更新选中的Grid; 
    /// </summary>
    /// <param name="grid"></param>
    public void UpdateSelectUI(FrightFriendGrid_4v4 grid)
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
    /// 清空所有格子
    /// </summary>
    public void Clear()
    {
        // count is taken before the loop, because clearing alpha lowers FriendCount as the loop
        // runs.
        int count = FriendCount;
        for (int x = 0; x < count; x++)
        {
            FriendGrids[x]._CanvasGroup.alpha = 0;
            FriendGrids[x].m_FriendDate = null;
            FriendGrids[x].GetComponent<Button>().interactable = false;
        }
    }

    public void ShowOrHideBG2(bool flag, FriendData data)
    {
        bg2.gameObject.SetActive(flag);
        bg2.GetComponent<BG2_4v4>().SetFriend(data);
    }
}
