/*
 * Password-recovery panel that uses the same static context, getMe lookup and slide-in as the
 * login panel. Send checks the email field and asks LoginServerMgr.Getyanzhenma for a code.
 * Confirm checks both the email and the code, then calls Getmima with them. Back hides this panel
 * and shows UI_denglu. On exit the panel slides off to the right, and base.OnExit runs only when
 * that 0.5 s tween completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class UI_zhaohuimima : BaseUI {

    public static UIType _ReloadingRoomUIType   = new UIType("Prefabs/ui/ui_zhaohuimima");

    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    GameObject zhezhao;
   	public RectTransform rectTransform;
   	public InputField zhanghao;
   	public InputField yanzhengma;
   	public Button fasong;
   	public Button queding;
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



	public static UI_zhaohuimima getMe()
    {
        // Returns null when the panel's context is not in the stack.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        UI_zhaohuimima reloadingRoomUI = obj.GetComponent<UI_zhaohuimima>();
        return reloadingRoomUI;
    }
	void Start () {
		fasong.onClick.AddListener(onfasongclick);
    	queding.onClick.AddListener(onquedingclick);
    	back.onClick.AddListener(onback);
	}

	void onback()
	{
		ShowOrHide(false);
		 UI_denglu.ShowOrHide(true);
	}


    void oncomplete()
    {
        ShowOrHide(false);
        
    }
    void onfasongclick()
	{
		string EmailAddress= zhanghao.text;

		// Both checks must pass before the code is requested; a failure shows ui_messageBox2 and
		// returns.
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
        

		// The request uses the raw field text, the same value stored in EmailAddress.
		LoginServerMgr.getMe().Getyanzhenma(zhanghao.text);
		
	}
	void onquedingclick()
	{
		string EmailAddress= zhanghao.text;
		string Verification = yanzhengma.text;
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
        
		// An empty code stops the request; the email checks above have already run.
		if(string.IsNullOrEmpty(yanzhengma.text))
        {
        	ui_messageBox2.ShowOrHide(true);
			ui_messageBox2.getMe().setString("验证码不能为空");
			return;
        }
        LoginServerMgr.getMe().Getmima(EmailAddress,Verification);
	}

	public void SetPos(Vector3 rect)
    {
        rectTransform.position = rect;
        
    }
	public override void OnEnter(BaseContext context)
    {
		// Places the panel at x = 0, mid-height, then tweens it to the screen centre; base.OnEnter
		// waits for the tween to finish.
		getMe().SetPos(new Vector3(0, Screen.height / 2, 0));
		Tweener t = getMe().rectTransform.DOMoveX((Screen.width / 2), 0.5f);//设置tween动画和移动方式
		t.OnComplete(() => { base.OnEnter(context); }); //当tween动画完成后的回调函数

    }
    
    public override void OnExit(BaseContext context)
    {
    	// Slides to half a panel width past the right edge; with a width of 1280 and a 400-wide
    	// panel the target x is 1480. base.OnExit is deferred to the tween's end.
    	Tweener t = getMe().rectTransform.DOMoveX(Screen.width+rectTransform.rect.width/2, 0.5f);//设置tween动画和移动方式
		t.OnComplete(() => { base.OnExit(context);}); //当tween动画完成后的回调函数
        
    }
}
