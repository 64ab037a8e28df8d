/*
 * Login panel shown and hidden by UIManager through a static context. getMe returns the live
 * instance only while that context is in ContextManager's stack. OnEnter slides the panel in from
 * the left edge to the screen centre over 0.5 s and runs base entry only when the slide ends.
 * Login checks the email and password and then calls LoginServerMgr.YouxiangLogin with the device
 * id. Forgot-password and register slide the panel off to the right, show their own panel
 * immediately, and hide this one when the slide ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_denglu : BaseUI
{

    public static UIType _ReloadingRoomUIType   = new UIType("Prefabs/ui/ui_denglu");

    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    GameObject zhezhao;
   	public RectTransform rectTransform;

    public InputField zhanghao;
    public InputField mima;
    public Button denglu;
  	public Button wangjimima;
  	public Button zhuce;

    public Button back;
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

    public static UI_denglu getMe()
    {
        // Returns null when the panel's context is not on the stack.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_denglu reloadingRoomUI = obj.GetComponent<UI_denglu>();
        return reloadingRoomUI;
    }




    void Start () {
    	denglu.onClick.AddListener(ondengluclick);
    	wangjimima.onClick.AddListener(onwangjimima);
    	zhuce.onClick.AddListener(onzhuce);
    	back.onClick.AddListener(onback);

    }


	void onback()
	{
		ShowOrHide(false);
		// Back hides this panel and shows ui_GameLogin, with no slide.
		ui_GameLogin.ShowOrHide(true);
	}
    void onwangjimima()
    {

        // Target x is half a panel width past the right edge; with a width of 1920 and a 600-wide
        // panel that is 2220.
        rectTransform.DOMoveX(Screen.width+rectTransform.rect.width/2, 0.5f).OnComplete(oncomplete);		
            UI_zhaohuimima.ShowOrHide(true);
    }

    void onzhuce()
    {
        rectTransform.DOMoveX(Screen.width+rectTransform.rect.width/2, 0.5f).OnComplete(oncomplete);		
		UI_Zhuce.ShowOrHide(true);
    }

    void oncomplete()
    {
        ShowOrHide(false);
    }

    public void SetPos(Vector3 rect)
    {
        rectTransform.position = rect;
        
    }
    void ondengluclick()
    {
        string EmailAddress = zhanghao.text;
        string Password = mima.text;


        // Each failed check shows ui_messageBox2 with a message and returns, so no login request
        // is sent.
        if(zhanghao.text.IndexOf("@") ==-1)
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

        if(string.IsNullOrEmpty(mima.text))
        {
        	ui_messageBox2.ShowOrHide(true);
			ui_messageBox2.getMe().setString("密码不能为空");
			return;
        }

        LoginServerMgr.getMe().YouxiangLogin(EmailAddress,Password,DeviceID.Get());

    }
    public override void OnEnter(BaseContext context)
    {
		// Starts with x = 0 at mid-height, then tweens x to Screen.width / 2, which is integer
		// division: 1921 gives 960.
		getMe().SetPos(new Vector3(0, Screen.height / 2, 0));
		Tweener t = getMe().rectTransform.DOMoveX((Screen.width / 2), 0.5f);//设置tween动画和移动方式
		t.OnComplete(() => { base.OnEnter(context); }); //当tween动画完成后的回调函数

    }

    public override void OnExit(BaseContext context)
    {
        // Exit has no slide of its own; the buttons that leave this panel run their slide before
        // hiding it.
        base.OnExit(context);
    }

}
