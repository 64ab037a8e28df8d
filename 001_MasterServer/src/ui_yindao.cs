/*
 * Guide screen that UI_GongGao's close button can open: Setpath chooses two sprite paths by
 * CommonConstants.LanguageType, and each press of btn advances a counter that shows the first
 * image, then the second, then closes the screen. ShowOrHide will not open it twice, and getMe
 * returns it only while it is open.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ui_yindao : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_yindao");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    /// <summary>
    /// Starts at 0 on each new object; closing destroys the object, so reopening restarts the
    /// sequence.
    /// </summary>
    private int count;
    public Button btn;
    public Image img;

    private string img1path = string.Empty;
    private string img2path = string.Empty;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            // Skips a second open, e.g. when the notice is closed again while the guide is still
            // up.
            if (ContextManager.getMe()._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext)) return;

            UIManager.getMe().showUI(_ReloadingRoomUIContext);
        }
        else UIManager.getMe().HideUI(_ReloadingRoomUIContext);
    }

    public static ui_yindao getMe()
    {
        // Null while closed, so GetSingleUI here returns the open object rather than creating one.
        if (!ContextManager.getMe()._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext)) return null;

        GameObject go = UIManager.getMe().GetSingleUI(_ReloadingRoomUIType);

        ui_yindao ui = go.GetComponent<ui_yindao>();
        return ui;
    }

    void Start()
    {
        btn.onClick.AddListener(onyesClick);
        Setpath();
    }

    private void Setpath()
    {
        // Languages not listed leave both paths unset.
        switch (CommonConstants.LanguageType())
        {
            case E_LanguageType.简体中文:
                img1path = "ui_new/ui_new/tutorial/yindao/jc_4";
                img2path = "ui_new/ui_new/tutorial/yindao/jc_5";
                break;
            case E_LanguageType.English:
                img1path = "ui_new/ui_new/tutorial/yindao/jc_4_yinwen";
                img2path = "ui_new/ui_new/tutorial/yindao/jc_5_yinwen";
                break;
            case E_LanguageType.わご:
                img1path = "ui_new/ui_new/tutorial/yindao/jc_4_riwen";
                img2path = "ui_new/ui_new/tutorial/yindao/jc_5_riwen";
                break;
            case E_LanguageType.한글:
                img1path = "ui_new/ui_new/tutorial/yindao/jc_4_hanwen";
                img2path = "ui_new/ui_new/tutorial/yindao/jc_5_hangwen";
                break;
        }
    }
    private void onyesClick()
    {
        // Example: the first click sets count to 1 and loads the first image, the second loads the
        // second image, and the third closes the screen.
        count++;
        if(count == 1)
        {
            img.sprite = Resources.Load<Sprite>(img1path);
        }
        if(count == 2)
        {
            img.sprite = Resources.Load<Sprite>(img2path);
        }
        if (count == 3)
        {
            // Closing goes through BaseUI.OnExit, which destroys this object.
            ShowOrHide(false);
        }
    }
}
