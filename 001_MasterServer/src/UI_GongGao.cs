/*
 * Notice screen: ShowOrHide opens or closes it through UIManager, and ShowGGContext parses a JSON
 * array of GongGaoData and shows each entry's context on its own line. The static isfirst flag,
 * set when opening, makes the close button open the ui_yindao guide afterwards.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_GongGao : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_gonggao");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Text text;
    public Button closeBtn;

   public static List<GongGaoData> ggList = new List<GongGaoData>();

    static bool isfirst = false;
    public static void ShowOrHide(bool flag,bool _flag = false)
    {
        // Set on both opening and closing, so it always holds the flag from the last call.
        isfirst = _flag;
        if (flag)
        {
            UIManager.getMe().showUI(_ReloadingRoomUIContext);
        }
        else UIManager.getMe().HideUI(_ReloadingRoomUIContext);
    }

    public static UI_GongGao getMe()
    {
        // Returns null unless the notice is open, so GetSingleUI here returns the open object
        // rather than creating one.
        if (!ContextManager.getMe()._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext)) return null;

        GameObject go = UIManager.getMe().GetSingleUI(_ReloadingRoomUIType);

        UI_GongGao ui = go.GetComponent<UI_GongGao>();
        return ui;
    }


    void Start()
    {
	 closeBtn.onClick.AddListener(Onclick);
    }

    void Onclick()
    {
        // The guide opens before the notice closes, and ShowOrHide(false, false) also resets
        // isfirst.
        if (isfirst) ui_yindao.ShowOrHide(true);
        ShowOrHide(false,false);

    }


    public void ShowGGContext(string json)
    {
        // Replaces the static list, which therefore outlives this object.
        ggList = JsonMapper.ToObject<List<GongGaoData>>(json);
        text.text = HandleContext();

    }



    public string  HandleContext()
    {
        string value = string.Empty;
        // Example: entries A and B give "A\nB\n" with a trailing newline, and an empty list gives
        // an empty result.
        for (int i = 0; i < ggList.Count; i++)
        {
            value += ggList[i].context;
            value += "\n";
        }
        return value;
    }

}
