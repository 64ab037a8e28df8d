/*
 * Runs a panel that gathers zhanghao, mima and yanzhengma and can ask LoginServerMgr for a code
 * for zhanghao. It submits all three to Bangdingyouxiang, adding the current play id and
 * DeviceID.Get(). It uses the same static ShowOrHide and getMe pattern over one shared context,
 * but has no enter or exit slide of its own. Closing it reopens ui_PlayerInfo.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_bangding : BaseUI
{

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    /// <summary>
    /// The static UIType and context are used by every ShowOrHide and getMe call for this panel.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_bangding");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public InputField zhanghao;
    public InputField mima;
    public InputField yanzhengma;
    public Button fasong;
    public Button bangding;
    public Button closebtn;


    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }

    public static UI_bangding getMe()
    {
        // Returns null when the context is not in ContextManager's _contextStack_Ex.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            return null;
        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_bangding ui = go.GetComponent<UI_bangding>();
        return ui;
    }
    void Start()
    {
        // Wired once in Start, so each button runs its handler once per click.
        fasong.onClick.AddListener(delegate () { onfasongclick(); });
        bangding.onClick.AddListener(delegate () { onbangdingclick(); });
        closebtn.onClick.AddListener(delegate () { close(); });
    }

    void close()
    {
        // Hides this panel first and then shows ui_PlayerInfo.
        ShowOrHide(false);
        ui_PlayerInfo.ShowOrHide(true);
    }
    void onfasongclick()
    {
        string tmpzhanghao = zhanghao.text;
        // A zhanghao without '@' shows ui_messageBox2 with a message and stops before
        // Getyanzhenma.
        if (zhanghao.text.IndexOf("@") == -1)
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入正确的邮箱格式");
            return;
        }
        if (string.IsNullOrEmpty(zhanghao.text))
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("邮箱不能为空");
            return;
        }
        LoginServerMgr.getMe().Getyanzhenma(tmpzhanghao);
    }

    void onbangdingclick()
    {
        string tmpzhanghao = zhanghao.text;
        string tmpmima = mima.text;
        // Checks run in order: '@' in zhanghao, then an empty zhanghao, mima, then yanzhengma. The
        // first failure shows its message and returns.
        if (zhanghao.text.IndexOf("@") == -1)
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入正确的邮箱格式");
            return;
        }
        if (string.IsNullOrEmpty(zhanghao.text))
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("邮箱不能为空");
            return;
        }
        if (string.IsNullOrEmpty(mima.text))
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("密码不能为空");
            return;
        }
        if (string.IsNullOrEmpty(yanzhengma.text))
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("验证码不能为空");
            return;
        }
        // The play id becomes a string by concatenation with an empty string, so an id of 42 is
        // sent as "42". DeviceID.Get() supplies the last argument.
        LoginServerMgr.getMe().Bangdingyouxiang(tmpzhanghao, tmpmima, yanzhengma.text, Account.getMe().getPlayId()+"",DeviceID.Get());
    }
}
