/*
 * A notice popup: setString writes the given name into its text, and the ok button closes it.
 * ShowOrHide opens and closes it through UIManager with the static context, and getMe finds the
 * live instance.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using MasterServer;
public class ui_invented : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_invented");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Text inventedName;
    public Button ok;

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
    /// Returns null if the context is absent from the stack, UIManager has no object for the type,
    /// or the object lacks this component.
    /// </summary>
    public static ui_invented getMe()
    {

        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(ui_invented._ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (obj == null)
        {
            return null;
        }
        ui_invented comp = obj.GetComponent<ui_invented>();
        if (comp == null)
        {
            return null;
        }

        return comp;
    }

    void Start()
    {
        ok.onClick.AddListener(okClick);
    }

    void okClick()
    {
        ShowOrHide(false);
    }

    /// <summary>
    /// str must be non-null, since ToString is called on it.
    /// </summary>
    public void setString(string str)
    {
        inventedName.text = str.ToString();
    }
}
