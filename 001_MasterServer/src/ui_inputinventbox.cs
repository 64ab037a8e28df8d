/*
 * A popup for inviting a player by typed id. The send button posts that id through inviteplayer
 * and closes the popup, and the close button closes it without sending. Opening, closing and
 * lookup go through UIManager and the static context.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using MasterServer;
public class ui_inputinventbox : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_inputinventbox");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public InputField input;
    public Button btn;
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

    /// <summary>
    /// Returns null when the popup's context is absent from ContextManager's stack.
    /// </summary>
    public static ui_inputinventbox getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_inputinventbox._ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_inputinventbox comp = obj.GetComponent<ui_inputinventbox>();
        return comp;
    }

    void Start()
    {
        btn.onClick.AddListener(onclick);
        close.onClick.AddListener(onclose);
    }

    void onclose()
    {
        ShowOrHide(false);
    }

    void onclick()
    {
        string id = input.text;
        // Empty input sends nothing and keeps the popup open.
        if (id == string.Empty || id == null)
        {
            return;
        }
        MasterServer.inviteplayer.getMe().send(id);
        ShowOrHide(false);
    }

}
