/*
 * A dialog for adding a friend by typed text. Confirm sends the input text to SearchFriend and
 * closes the dialog; the close button only hides it. getMe returns the instance while its context
 * is registered, else null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AddFriend : BaseUI
{
	
	public ReloadingRoomAnimate _ReloadingRoomAnimate;
	public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_AddFriend");
	public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);


    public InputField input;
    public Button queding;
    public Button close;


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

    //获取当前ui
    public static UI_AddFriend getMe()
    {
        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
            UI_AddFriend ui = go.GetComponent<UI_AddFriend>();
            return ui;
        }
        return null;
    }
    // Use this for initialization
    void Start()
    {
        queding.onClick.AddListener(OnyesClick);
        close.onClick.AddListener(onclose);
    }
    void OnyesClick()
    {
        // The text is sent exactly as typed, even when empty, and the dialog closes right away
        // without waiting for a result.
        MasterServer.SearchFriend.getMe().send(input.text);
        ShowOrHide(false);
    }
    void onclose()
    {
        ShowOrHide(false);
    }
}
