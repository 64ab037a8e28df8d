/*
 * Bug report panel loaded from its prefab path and shown or hidden through UIManager with one
 * static context. getMe returns the live instance, or null when the context is not in
 * ContextManager's stack. Submitting sends the location and description as one string through
 * MasterServer.bugmsg, then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_Bug : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_bug");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public Text commitPlayer;
    public InputField bugPos;
    public InputField bugContent;
    public Button yes;
    public Button close;

    //关闭界面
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

    public static ui_Bug getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parentUI = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_Bug ui = parentUI.GetComponent<ui_Bug>();


        return ui;
    }

    // Use this for initialization
    void Start()
    {
        yes.onClick.AddListener(OnBtnclick);
        close.onClick.AddListener(OncloseClick);

        commitPlayer.text = Account.getMe().getPlayerName();
    }

    void OnBtnclick()
    {
        string pos = bugPos.text;
        string str = bugContent.text;
        // Joins the two fields with a colon, so "Lobby" and "crash" become "Lobby:crash". Empty
        // fields still produce at least ":".
        string content = pos+":"+str;

        MasterServer.bugmsg.getMe().send(content);
        ShowOrHide(false);
    }
    void OncloseClick()
    {
        ShowOrHide(false);
    }

}
