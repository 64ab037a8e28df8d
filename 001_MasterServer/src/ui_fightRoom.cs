/*
 * Runs the in-battle room overlay. Awake wires the prop and emoji buttons and shows the prop round
 * counter from PropsManager; InitPingIcon picks a signal icon from latency, and SetItem refreshes
 * the prop image and counter. At settlement, ShowExp_Gold sorts results by gold and maps each
 * player's icon position to an exp text. A coroutine then shows one tip per position, waiting on
 * the static IstipOver flag between them.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

class ui_fightRoom : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_fightRoom");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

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

    static bool Isshow = false;

    public roomUIMgr m_roomUIMgr;

    //道具按钮
    public Button daoju1;
    public Button daoju2;
    public Image m_img;

    //道具可使用次数框
    public Image m_useRoundBg;
    public Text m_useRoundData;

    //Emoji按钮
    public Button m_EmojiBtn;
    public EmojiUI m_EmojiUI;

    Vector2[] screenPos;

    /// <summary>
    /// Tip texts keyed by the player's icon position; the map is never cleared here, and an
    /// existing position keeps its first text.
    /// </summary>
    public Dictionary<Vector3, string> m_Pos_contentmap = new Dictionary<Vector3, string>();   
    Vector3 m_offect = new Vector3(15, 0, 0);
    public static bool IstipOver = false;
    /// <summary>
    /// Returns null if the context is not on the stack, the UI object is missing, or it has no
    /// ui_fightRoom.
    /// </summary>
    public static ui_fightRoom getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_fightRoom._ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (obj == null)
        {
            return null;
        }
        ui_fightRoom comp = obj.GetComponent<ui_fightRoom>();
        if (comp == null)
        {
            return null;
        }

        return comp;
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


    void Awake()
    {
        // roomUIMgr must sit on the same object, because HandlePlayerData reads its icon map.
        m_roomUIMgr = GetComponent<roomUIMgr>();       
        // PropsManager is initialised before its current prop is read below.
        PropsManager.getMe().Init();
        
        daoju1.onClick.AddListener(daoju1Click);
        daoju2.onClick.AddListener(daoju2Click);
        m_EmojiBtn.onClick.AddListener(EmojiBtn_Onclick);
        if (PropsManager.getMe().CurPropType != PropType.None)
        {
            m_useRoundBg.gameObject.SetActive(true);
            SetItem(PropsManager.getMe().GetCurPropData());
        }
        else
        {
            m_useRoundBg.gameObject.SetActive(false);
        }
    }

    Image net;

    /// <summary>
    /// 0 to 99 loads wifi_3, 100 to 149 wifi_2, 150 to 299 wifi_1, and a negative value or 300 and
    /// above plain wifi; e.g. a ping of 120 loads wifi_2. The wangluo image is looked up on every
    /// call.
    /// </summary>
    public void InitPingIcon(long _ping)
    {
        net = transform.Find("wangluo").GetComponent<Image>();
        if (_ping >= 0 && _ping < 100)
        {
            net.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_3");
        }
        else if (_ping >= 100 && _ping < 150)
        {
            net.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_2");
        }
        else if (_ping >= 150 && _ping < 300)
        {
            net.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_1");
        }
        else
        {
            net.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi");
        }
    }

    public void ShowExp_Gold(List<PlayerSettleInfo> _playerData)
    {
        // Sorting works on a copy, so the caller's list keeps its order.
        List<PlayerSettleInfo> temp = new List<PlayerSettleInfo>();
        temp = SortPlayerInfo(_playerData);
        HandlePlayerData(temp);
        StartCoroutine(ShowScore());
    }

    /// <summary>
    /// Each tip waits until IstipOver is true, checking once a frame; the flag is not reset here,
    /// so once it is true the remaining tips are placed without waiting.
    /// </summary>
    IEnumerator ShowScore()
    {
        foreach (KeyValuePair<Vector3, string> item in m_Pos_contentmap)
        {
            GameObject go = Singleton<UIManager>.Instance.GetTipObj(TipType.ExpGold);
            go.GetComponent<tipUI>().rectTrans.anchoredPosition = item.Key;
            go.GetComponent<ui_tip>().SetScore(item.Value);

            while (true)
            {
                if(IstipOver)
                {
                    break;
                }              
                yield return null;
            }
        }
    }

    List<PlayerSettleInfo> SortPlayerInfo(List<PlayerSettleInfo> playerData)
    {
        List<PlayerSettleInfo> temp = new List<PlayerSettleInfo>(playerData);
        temp.Sort((a, b) =>
         {
             // Comparing b before a gives descending gold: 30, 10, 20 becomes 30, 20, 10.
             return b.gold.CompareTo(a.gold);
         });

        return temp;
    }

    void HandlePlayerData(List<PlayerSettleInfo> _playerData)
    {
        for (int i = 0; i < _playerData.Count; i++)
        {
            try
            {
                // The dictionary indexer throws for a playid with no icon; the catch logs it and
                // the loop goes on with the next player.
                if (m_roomUIMgr.m_playerIconDic == null || _playerData[i] == null || 
                    m_roomUIMgr.m_playerIconDic[_playerData[i].playid] == null)
                {
                    continue;
                }

                // The Vector2 position becomes a Vector3 key with z set to 0.
                Vector2 pos = m_roomUIMgr.m_playerIconDic[_playerData[i].playid].m_rect.anchoredPosition;
                // E.g. exp 25 gives "exp+25"; HandleString returns it unchanged.
                string content = HandleString("exp+" + _playerData[i].exp.ToString());

                // When two players share a position, only the first is kept, which after sorting
                // is the one with more gold.
                if (!m_Pos_contentmap.ContainsKey(pos))
                {
                    m_Pos_contentmap.Add(pos, content);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    string HandleString(string _string)
    {
        return _string;
    }

    /// <summary>
    /// The two buttons swap: daoju1 hides while daoju2's parent shows, and daoju2Click reverses
    /// this.
    /// </summary>
    private void daoju1Click()
    {
        daoju1.gameObject.SetActive(false);
        daoju2.transform.parent.gameObject.SetActive(true);
    }

    private void daoju2Click()
    {
        daoju1.gameObject.SetActive(true);
        daoju2.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The counter shows "round/StayRound" only when the item is tracked, its count is not
    /// negative, round is above 0 and it is the current prop type; e.g. round 2 with StayRound 3
    /// shows "2/3". Apart from the first check, a negative count leaves the counter as it was.
    /// </summary>
    public void SetItem(PropsData data)
    {
        if (PropsManager.getMe().CurPropType == PropType.None)
        {
            m_useRoundBg.gameObject.SetActive(false);
        }

        // Null data still gets the counter hidden above when no prop is current.
        if (data == null)
        {
            return;
        }

        m_img.sprite = Resources.Load<Sprite>(data.imgpath);
        if (PropsManager.getMe().ContainsItem(data.id))
        {
            PropUseData useData = PropsManager.getMe().GetItemUseData(data.id);
            if (useData.count >= 0)
            {
                if (useData.round > 0)
                {
                    if (PropsManager.getMe().CurPropType == data.PropType)
                    {
                        m_useRoundBg.gameObject.SetActive(true);
                        m_useRoundData.text = useData.round + "/" + data.StayRound;
                    }
                    else
                    {
                        m_useRoundBg.gameObject.SetActive(false);
                    }
                }
                if (useData.round <= 0)
                {
                    m_useRoundBg.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_useRoundBg.gameObject.SetActive(false);
        }        
    }

    private void EmojiBtn_Onclick()
    {
        // activeInHierarchy is also false when a parent is inactive, so in that case the click
        // activates the panel.
        if (m_EmojiUI.gameObject.activeInHierarchy)
        {
            m_EmojiUI.gameObject.SetActive(false);
        }
        else
        {
            m_EmojiUI.gameObject.SetActive(true);
        }     
    }
}
