/*
 * Drives the invite-reward panel. SetInveiteNum passes the invite count to every reward entry,
 * then SetButtonActive switches off the entries whose id is listed. The invite button sends the
 * getinvite_info request and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using System.Collections.Generic;
using MasterServer;
public class InvitePrizeUI : MonoBehaviour
{
    public Button m_CloseBtn;
    public PerinventInfo[] perinvent;
    public Button m_InviteBtn;

    void Start()
    {
        m_CloseBtn.onClick.AddListener(CloseBtn_OnClick);
        m_InviteBtn.onClick.AddListener(oninventclick);
    }
    void CloseBtn_OnClick()
    {
        ui_InvitePrize.ShowOrHide(false);
    }

    public void SetInveiteNum(int inventcount)
    {
        for (int i=0; i < perinvent.Length; i++)
        {
            perinvent[i].SetInfo(inventcount);
        }
    }

    /// <summary>
    /// This can only disable: an entry stays clickable only if SetInfo already enabled it and its
    /// id is not in nums, so call it after SetInveiteNum.
    /// </summary>
    public void SetButtonActive(int[] nums)
    {
        List<int> id = new List<int>(nums);
        for (int i = 0; i < perinvent.Length; i++)
        {
            bool flag = id.Contains(perinvent[i].id);
            perinvent[i].SetdBtnActive(!flag);
        }
    }

    void oninventclick()
    {
        getinvite_info.getMe().send();
        ui_InvitePrize.ShowOrHide(false);
    }

}
