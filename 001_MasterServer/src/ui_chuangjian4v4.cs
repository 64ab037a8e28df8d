/*
 * Room creation dialog for 4v4. Its button sends the typed room name, the account's m_touxiang and
 * the typed password through _4v4CreateRoom, then hides the dialog. Close only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_chuangjian4v4 : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_chuangjian4v4");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;


    public InputField roomNameField;
    public InputField passwordField;
    public Button creatRoomBtn, close;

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
    public static ui_chuangjian4v4 getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_chuangjian4v4 _instance = obj.GetComponent<ui_chuangjian4v4>();
        return _instance;
    }
    void Start()
    {
        creatRoomBtn.onClick.AddListener(OnClick);
        close.onClick.AddListener(onclose);
    }


    void OnClick()
    {
        // Field text goes out unchecked, so an empty name or password is sent as is. The dialog
        // closes without waiting for any reply.
        MasterServer._4v4CreateRoom.getMe().send(roomNameField.text, Account.getMe().m_touxiang, passwordField.text);
        ShowOrHide(false);
    }

    void onclose()
    {
        ShowOrHide(false);
    }
}
