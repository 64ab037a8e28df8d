/*
 * Runs a panel that slides in from the left edge. From it the user can ask LoginServerMgr for a
 * code for the text in zhanghao, or submit zhanghao, mima and yanzhengma through YouxiangZhuce.
 * Static ShowOrHide and getMe work on one static context, so every caller and instance uses the
 * same panel entry. Start wires the three buttons. OnEnter and OnExit run a half-second DOTween
 * slide and call the BaseUI handlers only when the slide completes. Any failed input check opens
 * ui_messageBox2 with a message and returns before a server call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Zhuce : BaseUI
{

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public RectTransform rectTransform;
    private GameObject zhezhao;

    /// <summary>
    /// The UIType and context pair is shared by ShowOrHide and getMe; the path string names the
    /// prefab handed to UIManager.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_zhuce");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public InputField zhanghao;
    public InputField mima;
    public InputField yanzhengma;
    public Button fasong;
    public Button zhuce;
    public Button back;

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

    public static UI_Zhuce getMe()
    {
        // Returns null when the context is not in ContextManager's _contextStack_Ex, so callers
        // must check the result before using it.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            return null;
        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_Zhuce ui = go.GetComponent<UI_Zhuce>();
        return ui;
    }
    void Start()
    {
        // Listeners are added once in Start; adding them a second time would run each handler
        // twice per click.
        fasong.onClick.AddListener(delegate () { onfasongclick(); });
        zhuce.onClick.AddListener(delegate () { onzhuceclick(); });
        back.onClick.AddListener(delegate () { onback(); });
    }
    void onback()
    {
        ShowOrHide(false);
        // Hides this panel and then shows UI_denglu, so the back button swaps one panel for the
        // other.
        UI_denglu.ShowOrHide(true);
    }
    void oncomplete()
    {
        ShowOrHide(false);
    }
    public void SetPos(Vector3 rect)
    {
        this.rectTransform.position = rect;
    }
    void onfasongclick()
    {
        string tmpzhanghao = zhanghao.text;
        // A value with no '@' is rejected with a message box and no request is sent.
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
        // tmpzhanghao was read before the checks, so the text that passed validation is the text
        // sent.
        LoginServerMgr.getMe().Getyanzhenma(tmpzhanghao);
    }
   
    void onzhuceclick()
    {
        string tmpzhanghao = zhanghao.text;
        string tmpmima = mima.text;
        // Checks run in order: '@' in zhanghao, then an empty zhanghao, mima, then yanzhengma. The
        // first failing check shows its message and returns, so at most one message appears per
        // click.
        if (zhanghao.text.IndexOf("@") == -1)
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入正确的邮箱格式");
            return;
        }
        if(string.IsNullOrEmpty(zhanghao.text))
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
        // The three values go to YouxiangZhuce in this order; nothing in this method closes the
        // panel.
        LoginServerMgr.getMe().YouxiangZhuce(tmpzhanghao, tmpmima, yanzhengma.text);
    }

    public override void OnEnter(BaseContext context)
    {
        // Puts the panel at the left screen edge, vertically centred, before the slide. On a
        // 1920x1080 screen it starts at (0, 540) and tweens to x = 960 over 0.5 seconds.
        getMe().SetPos(new Vector3(0, Screen.height / 2, 0));
        Tweener tweener = getMe().rectTransform.DOMoveX(Screen.width / 2, 0.5f);
        tweener.OnComplete(delegate ()
        {
            // base.OnEnter waits for the slide's OnComplete, so the base enter logic runs 0.5
            // seconds later.
            base.OnEnter(context);
        });
    }

    public override void OnExit(BaseContext context)
    {
        // The panel slides right until its centre is half its width past the screen edge. For a
        // screen width of 1920 and a rect width of 800, the target x is 1920 + 400 = 2320.
        Tweener tweener = getMe().rectTransform.DOMoveX(Screen.width + rectTransform.rect.width / 2, 0.5f);
        tweener.OnComplete(delegate ()
        {
            // base.OnExit is also deferred until the slide completes.
            base.OnExit(context);
        });
    }
}
