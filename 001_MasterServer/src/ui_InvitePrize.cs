/*
 * Hosts the invite window with two tabs, the reward panel and the invited-player list, opened and
 * closed through UIManager by a static context. On Start it requests award data and opens the
 * reward tab. UpdateuiInfo then fills the list, counts flagged invites for the reward panel and
 * requests invite info. SetButtonActive forwards ids to the reward panel.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using System.Collections.Generic;
using DG.Tweening;
using MasterServer;
class ui_InvitePrize : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_InvitePrize");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public InvitePrizeUI m_invitePrizeUI;
    public HasInviterUI m_hasInviterUI;
    public Button m_OpeninvitePrizeUIBtn;
    public Button m_OpenhasInviterUIBtn;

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

    public static ui_InvitePrize getMe()
    {
        // Returns null while the window's context is absent from ContextManager's stack.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_InvitePrize._ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_InvitePrize comp = obj.GetComponent<ui_InvitePrize>();
        return comp;
    }
    void Start()
    {
        MasterServer.awardofplayer.getMe().send();

        ChangeInvitePrizeUI();

        m_OpeninvitePrizeUIBtn.onClick.AddListener(ChangeInvitePrizeUI);
        m_OpenhasInviterUIBtn.onClick.AddListener(ChangeHasInviterUI);

    }

    /// <summary>
    /// Only the active tab's button image is enabled, marking which tab is selected.
    /// </summary>
    void ChangeInvitePrizeUI()
    {
        m_invitePrizeUI.gameObject.SetActive(true);
        m_hasInviterUI.gameObject.SetActive(false);
        m_OpeninvitePrizeUIBtn.image.enabled = true;
        m_OpenhasInviterUIBtn.image.enabled = false;
    }
    void ChangeHasInviterUI()
    {
        m_invitePrizeUI.gameObject.SetActive(false);
        m_hasInviterUI.gameObject.SetActive(true);
        m_OpeninvitePrizeUIBtn.image.enabled = false;
        m_OpenhasInviterUIBtn.image.enabled = true ;
    }

    public void UpdateuiInfo(List<people> _peo)
    {
        // Every person gets a row, but only those with flag set count toward rewards; e.g. 4
        // people with 2 flagged add 4 rows and pass 2. Rows are appended, and nothing here removes
        // earlier ones.
        int hasInviterCount = 0;
        for (int i = 0; i < _peo.Count; i++)
        {
            people p = _peo[i];
            m_hasInviterUI.AddGrid(p.acc,p.level.ToString(),p.isOnline);
            if (p.flag) hasInviterCount++;
        }
        m_invitePrizeUI.SetInveiteNum(hasInviterCount);
        MasterServer.inviteOfinfo.getMe().send();
    }

    public void SetButtonActive(int[] nums)
    {
        m_invitePrizeUI.SetButtonActive(nums);
    }
}
