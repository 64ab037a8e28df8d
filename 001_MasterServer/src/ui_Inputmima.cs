/*
 * Password prompt for joining a room. Callers must first call SetRoomid to store the room id and a
 * routing type. Confirm sends the id and typed password along the route chosen by type, then
 * closes the prompt. Close only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_Inputmima : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_inputpassWord");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public InputField input;

    public Button queding, close;

    string roomid;
    /// <summary>
    /// 1 routes through MasterServer.SearchRoom and 0 through LoginServerMgr.findConnectRoom. Any
    /// other value sends nothing, but confirm still closes the prompt.
    /// </summary>
    int type;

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
    public static ui_Inputmima getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_Inputmima _instance = obj.GetComponent<ui_Inputmima>();
        return _instance;
    }

    public void SetRoomid(string id ,int _type)
    {
        roomid = id;
        type = _type;
    }

    void Start()
    {
        queding.onClick.AddListener(OnyesClick);
        close.onClick.AddListener(onclose);
    }

    void OnyesClick()
    {
        if (type==1)
        {
            MasterServer.SearchRoom.getMe().send(roomid, input.text);
        }
        else if (type== 0)
        {
            LoginServerMgr.getMe().findConnectRoom(roomid, input.text);
        }
        ShowOrHide(false);
    }

    void onclose()
    {
        ShowOrHide(false);
    }
}
