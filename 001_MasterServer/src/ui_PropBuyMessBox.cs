/*
 * A purchase dialog for a prop. Setting PropsData writes a localized price prompt, and typing a
 * quantity updates the prompt to price times quantity. Yes buys that many if the player's gold
 * covers the total: it spends gold through the login server and locally, stores use data with the
 * quantity and StayRound rounds, refreshes the props UI, hides the dialog and saves. Invalid or
 * unaffordable input shows a message box instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ui_PropBuyMessBox : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public Text _messageBox;
    public InputField _input;
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_PropBuy");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public static void ShowOrHide(bool flag)
    {
        if (flag)
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        else
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }

    public static ui_PropBuyMessBox getMe()
    {

        if (Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext) == false)
            return null;

        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_PropBuyMessBox script = obj.GetComponent<ui_PropBuyMessBox>();

        return script;
    }

    PropsData m_PropsData;
    public PropsData PropsData
    {
        get
        {
            return m_PropsData;
        }
        set
        {
            m_PropsData = value;
            // The first prompt shows three times the price; Input replaces it with price times the
            // typed quantity.
            string str = LanguageChange(m_PropsData.price * 3, m_PropsData.name);
            setString(str);
        }
    }


    public Button yes, no;
    public void Start()
    {
        _input.onValueChanged.AddListener(Input);
        yes.onClick.AddListener(OnYesClick);
        no.onClick.AddListener(OnNoClick);
    }
    void OnYesClick()
    {
        // Empty input and the literal "0" are rejected before parsing. Other zero or negative
        // values such as "00" or "-1" are caught after parsing.
        if (_input.text == string.Empty || _input.text == "0")
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入购买个数");
            return;
        }

        try
        {
            // int.Parse throws FormatException or OverflowException on non-numeric or too-large
            // text; the catch logs it, hides the dialog and rethrows.
            int count = int.Parse(_input.text);
            if (count <= 0)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("请输入购买个数");
                return;
            }
            // Multiplying in long keeps price times count from wrapping. Example: price 100000 and
            // count 30000 give 3000000000, which is above int.MaxValue, so the purchase is
            // refused.
            long total = (long)m_PropsData.price * count;
            if (total >= 0 && total <= int.MaxValue && Account.getMe().m_gold >= total)
            {
                int price = (int)total;
                LoginServerMgr.getMe().UseMoney(price);
                // count and round are added onto a newly created PropUseData, and AddItem stores
                // it under the prop id.
                PropUseData data = new PropUseData();
                data.count += count;
                data.round += m_PropsData.StayRound;
                PropsManager.getMe().AddItem(m_PropsData.id, data);
                PropsManager.getMe().UpdateUI();
                ShowOrHide(false);
                // Local gold is lowered after the dialog is hidden and is then saved along with
                // the prop data.
                Account.getMe().m_gold -= price;
                DataMgr.getMe().SaveData();
            }
            else
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("金币不足，购买失败");
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            ShowOrHide(false);
            throw;
        }
    }
    void OnNoClick()
    {
        ShowOrHide(false);
    }

    void Input(string str)
    {
        if (str == string.Empty)
        {
            return;
        }
        try
        {
            // checked makes an overflowing price times quantity throw OverflowException, and
            // int.Parse throws on bad text. The catch shows a format message box and rethrows.
            string str1 = LanguageChange(checked(m_PropsData.price*int.Parse(str)),m_PropsData.name);
            setString(str1);
        }
        catch (Exception)
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入正确的格式");
            throw;
        }

    }
    public void setString(string str)
    {
        _messageBox.text = str;
    }

    public void setCallBackFunc(OnPromptBtnback _OnPromptBtnback_callback)
    {
        PromptBtn Btn = GetComponentInChildren<PromptBtn>();
        // GetComponentInChildren returns null when the dialog has no PromptBtn child, and this
        // assignment then throws.
        Btn.m_OnPromptBtnback_callback = _OnPromptBtnback_callback;
    }
    public void setCallBackFunc_Cancel(OnPromptBtnback_no _OnPromptBtnback_callback)
    {
        PromptBtn_no Btn = GetComponentInChildren<PromptBtn_no>();
        Btn.m_OnPromptBtnback_no_callback = _OnPromptBtnback_callback;
    }

    private string LanguageChange(int price, string propname)
    {
        // Stays empty when the language type matches none of the four branches below.
        string str = string.Empty;
        string b = LanguageManager.getMe().GetLanguage(propname, CommonConstants.LanguageType());
        if (CommonConstants.LanguageType() == E_LanguageType.姹夊瓧)
        {
            str = "是否花费" + price.ToString() + "金币购买" + b + "道具";
        }
        else if (CommonConstants.LanguageType() == E_LanguageType.English)
        {
            str = "Whether to spend " + price.ToString() + " gold COINS to buy " + b + " props";
        }
        else if (CommonConstants.LanguageType() == E_LanguageType.わご)
        {
            str = "金货" + price.ToString() + "枚で " + b + " の道具を买うかどうか";
        }
        else if (CommonConstants.LanguageType() == E_LanguageType.한글)
        {
            str = b + "소품을 사려고 " + price.ToString() + " 금화를 썼을까";
        }
        return str;
    }

    public void Update()
    {

    }

    /// <summary>
    /// The lifecycle overrides here and below only call the base implementations.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public void OnDestroy()
    {


    }

}
