/*
 * Chat bar UI with static show, hide and toggle. Isshow records the last state set through
 * ShowOrHide, and SwitchUIShow flips it. getMe returns the instance only while its context is on
 * the stack. Start takes the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class ui_chatBar : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_ChatBar");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    /// <summary>
    /// Static, and changed only by ShowOrHide, so hiding the bar another way leaves it true.
    /// </summary>
    private static bool Isshow = false;
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    private Text m_text;   //聊聊聊输入框

    public int Maxcontent = 21;   

	public static void  ShowOrHide(bool flag)
	{
        
		if(flag)
		{
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            Isshow = true;
		}
		else 
		{
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            Isshow = false;
		}	
	}
    public static void SwitchUIShow()
    {
        if (Isshow)
        {
            ShowOrHide(false);
        }
        else
        {
            ShowOrHide(true);
        }
    }
    public static ui_chatBar getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {            
            return null;
        }
        GameObject go = UIManager.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_chatBar ui = go.GetComponent<ui_chatBar>();
        return ui;
    }

  
    private void SetContentLength(string str)
    {
       if(m_text.text.Length>=Maxcontent)
       {
           m_text.text = str.Substring(0, Maxcontent);
       }  
     
    }



    public void Start()
	{
        m_text = this.GetComponent<Text>();
    }

  




	public override void  OnEnter (BaseContext context)
	{      
		base.OnEnter (context);
	}

   
	public override void OnExit (BaseContext context)
	{
		base.OnExit (context);
	}

	public override void OnPause (BaseContext context)
	{
		base.OnPause (context);
	}

	public override void OnResume (BaseContext context)
	{
		base.OnResume (context);
	}

    public void OnDestroy()
    {
    }
}
