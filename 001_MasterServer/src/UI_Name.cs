/*
 * Rename panel: ShowOrHide(true) opens it and hides the room list, the input is cut to MaxLength
 * characters as the user types, and the yes button validates the name before renaming. A valid
 * name is stored in the account and the local player object, saved through DataMgr, shown as a
 * success message in ui_messageBox2 and sent with MasterServer.setName. The rename counter in
 * DataMgr's data decides whether gold is charged.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using MasterServer;

public class UI_Name : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;//加载房间动画管理器
    /// <summary>
    ///profile 
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Name");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    /// <summary>
    ///  show or hide//这里是有动画的
    /// </summary> 
    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);

            // Every open of this panel also closes the room list; hiding this panel does not
            // reopen it.
            ui_roomlist.ShowOrHide(false);

            return;
        }
        Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }

    /// <summary>
    /// 获取实例对象
    /// </summary>
    /// <returns></returns>
    public static UI_Name getMe()
    {
        GameObject ui_Profile_Ex = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_Name mui_Profile_cs = ui_Profile_Ex.GetComponent<UI_Name>();
        return mui_Profile_cs;
    }

    public InputField input;

    public Button m_yesBtn;
    public Button m_noBtn;

    public void Start()
    {
        input.onValueChanged.AddListener(InputStrChanged);
        m_yesBtn.onClick.AddListener(OnyesBtnClick);
        m_noBtn.onClick.AddListener(OnnoBtnClick);

    }

    private void OnyesBtnClick()
    {
        // Each rejection (empty text, a space anywhere, or the current name) closes this panel and
        // shows the reason in ui_messageBox2; the truth test on getMe also shows that box, because
        // its getMe calls ShowOrHide(true).
        if (string.IsNullOrEmpty(input.text))
        {
            ShowOrHide(false);

            ui_messageBox2.ShowOrHide(true);
            if (ui_messageBox2.getMe())
            {
                ui_messageBox2.getMe().setString("昵称不能为空");
            }
            return;
        }
        if (input.text.IndexOf(" ") >= 0)
        {
            ShowOrHide(false);

            ui_messageBox2.ShowOrHide(true);
            if (ui_messageBox2.getMe())
            {
                ui_messageBox2.getMe().setString("昵称不能包含空格");
            }
            return;
        }
        if (input.text.Equals(Account.getMe().getPlayerName()))
        {
            ShowOrHide(false);
            ui_messageBox2.ShowOrHide(true);
            if (ui_messageBox2.getMe())
            {
                ui_messageBox2.getMe().setString("不能与原有昵称相同");
            }
            return;
        }
       
        //第一次改名免费改名
        if (Account.getMe().m_gold < cost)
        {
            if (DataMgr.getMe().m_Data.m_ChangeNameCount < 1)
            {
                ChangeNameOK();
            }
            else
            {
                ui_messageBox2.ShowOrHide(true);
                if (ui_messageBox2.getMe())
                {
                    ui_messageBox2.getMe().setString("你的金币不足");
                }
            }
            ShowOrHide(false);
        }
        else
        {
            // ChangeNameOK increments the counter before the check below, so the check sees the
            // new count. From 0 the count becomes 1 and nothing is charged. From 1 it becomes 2,
            // and cost (200) is sent to UseMoney and taken from the local gold.
            ChangeNameOK();
            ui_messageBox2.ShowOrHide(true);
            if (DataMgr.getMe().m_Data.m_ChangeNameCount >1 )
            {
                LoginServerMgr.getMe().UseMoney(cost);
                //本地金币减少
                Account.getMe().m_gold -= cost;
            }
            ShowOrHide(false);
        }

    }

    private void ChangeNameOK()
    {
        // Local state (the counter, the account name and the player object) is changed and saved
        // before setName sends the name to the server.
        DataMgr.getMe().m_Data.m_ChangeNameCount++;
        Account.getMe().setPlayerName(input.text);
        DataMgr.getMe().SaveData();

        //改名成功先找自己顺便改自己的名字
        Singleton<PlayerMgr>.getMe().getMyselfPlayer().m_name = input.text;

        ui_messageBox2.ShowOrHide(true);
        if (ui_messageBox2.getMe())
        {
            ui_messageBox2.getMe().setString("改名成功");
        }

        MasterServer.setName.getMe().send(input.text);
    }

    int MaxLength = 8;
    int cost = 200;
    private void OnnoBtnClick()
    {
        ShowOrHide(false);
    }
    private void InputStrChanged(string str)
    {

        SetNameLength();
    }
    /// <summary>
    /// Text of MaxLength or more characters is cut to the first 8: typing a ninth letter after
    /// abcdefgh gives abcdefgh again.
    /// </summary>
    private void SetNameLength()
    {
        //最大长度限制
        if (input.text.Length >= MaxLength)
        {
            input.text = input.text.Substring(0, MaxLength);
        }
    }
    #region 接口函数
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter (context);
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
    #endregion



}
