/*
 * A window for redeeming an exchange code. The player types the code, which is cut to at most 15
 * characters, and OK sends it to the login server with the player id. An empty code hides this
 * window and shows a message box whose OK reopens it. The close button hides the window and opens
 * the player info window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Exchange : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Exchange");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);


    public Button ok;

    public InputField input;
    public Button closeBtn;


	public static void ShowOrHide(bool flag)
	{
		if( flag )
			Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
		else
			Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
		
	}
	
	public static UI_Exchange getMe()
	{
        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext) == false)
			return null;
			
		GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
			
		UI_Exchange script = obj.GetComponent<UI_Exchange>();
			
		return script;
	}


    private void close()
    {
        ShowOrHide(false);
        ui_PlayerInfo.ShowOrHide(true);
    }


    void Start()
    {
        ok.onClick.AddListener(OnOkClick);
        input.onValueChanged.AddListener(InputStrChanged);
        closeBtn.onClick.AddListener(close);
    }

    void OnOkClick()
    {
        string text = input.text;
        if (string.IsNullOrEmpty(text))
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("兑换码不能为空");
            ui_messageBox2.getMe().setCallBackFunc_ok(OnMessageBoxClickCallback);
            // The window stays hidden while the message box is up; the box's OK callback shows it
            // again.
            ShowOrHide(false);
            return;
        }
        LoginServerMgr.getMe().SendCDkey(Account.getMe().getPlayIdStr(), text);
    }

    void InputStrChanged(string str)
    {
        SetContentLength();
    }
    void OnMessageBoxClickCallback()
    {
        ShowOrHide(true);
    }
    void SetContentLength()
    {
        // Example: a pasted 20-character code is cut to its first 15 characters.
        if (input.text.Length >= 15)
        {
            input.text = input.text.Substring(0, 15) + "";
        }
    }

}
