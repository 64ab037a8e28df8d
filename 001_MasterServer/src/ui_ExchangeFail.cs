/*
 * The window for a failed exchange. SetString writes the error text, and Start hides the exchange
 * code window. Its OK button hides this window and reopens the exchange window, so the player goes
 * back to entering a code.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ExchangeFail : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_ExchangeFail");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public Button ok;
    public Text errorstr;
    public static void ShowOrHide(bool flag)
    {
        if (flag)
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        else
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }

    public static UI_ExchangeFail getMe()
    {

        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext) == false)
            return null;

        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        UI_ExchangeFail script = obj.GetComponent<UI_ExchangeFail>();

        return script;
    }


    void Start()
    {
        ok.onClick.AddListener(close);
        // Start runs once per object, so this hide happens only when this object first becomes
        // active.
        UI_Exchange.ShowOrHide(false);
    }

    void close()
    {
        ShowOrHide(false);
        UI_Exchange.ShowOrHide(true);
    }
    public void SetString(string str)
    {
        errorstr.text = str;
    }
}
