/*
 * Purchase dialog for a weapon. Setting WeaponType looks up the item's price and name and writes
 * the prompt. Typing a count re-quotes the total. Confirm validates the count, checks gold,
 * deducts it locally, reports the spend, sends an add-item message and tells ui_weapon which
 * weapon is now selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ui_buyweaponMessageBox : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_weaponBuy");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;


    public Text _messageBox;
    public InputField _input;
    string id;
    int price;
    string Name;
    E_WeaponType weapontype;
    public Button yes, no;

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
    public static ui_buyweaponMessageBox getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_buyweaponMessageBox _instance = obj.GetComponent<ui_buyweaponMessageBox>();
        return _instance;
    }

    public E_WeaponType WeaponType
    {
        get
        {
            return weapontype;
        }
        set
        {
            weapontype = value;
            // The enum's integer value, as a string, is the key into ItemResDataMgr's "weapon"
            // entries.
            id = ((int)weapontype).ToString();
            price = ItemResDataMgr.getMe().GetitemPrice("weapon",id);
            Name = ItemResDataMgr.getMe().GetitemName("weapon",id);
            // The first prompt quotes three units, e.g. a price of 100 shows 300; the input field
            // is not changed.
            setString("是否花费" + (price*3).ToString() + "金币购买" + Name);
        }
    }

    public void Start()
    {
        _input.onValueChanged.AddListener(Input);
        yes.onClick.AddListener(OnYesClick);
        no.onClick.AddListener(OnNoClick);
    }

    void OnYesClick()
    {
        // An empty field or the literal "0" is rejected here. Input such as "00" or "-2" parses
        // and is caught by the count check below.
        if (_input.text == string.Empty|| _input.text == "0")
        {
            ui_messageBox2.ShowOrHide(true);
            ui_messageBox2.getMe().setString("请输入购买个数");
            return;
        }
        try
        {           
            // int.Parse throws on non-numeric or out-of-range text. The catch logs the error,
            // closes the dialog and rethrows.
            int _count = int.Parse(_input.text);
            if (_count <= 0)
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("请输入购买个数");
                return;
            }
            // checked makes an overflowing total throw instead of wrapping, e.g. price 1000 times
            // count 3,000,000 exceeds int.MaxValue.
            int _price = checked(price * _count);
                // Gold is compared and deducted on the local Account value before UseMoney and the
                // add-item message are sent.
                if (Account.getMe().m_gold >= _price)
                {
                    ShowOrHide(false);
                    Account.getMe().m_gold = Account.getMe().m_gold - _price;
                    LoginServerMgr.getMe().UseMoney(_price);
                    MasterServer.msg_addItem.getMe().send("weapon", int.Parse(id), _count);
                    ui_weapon.getMe().SetCurWeapon(weapontype);
                    // A bought weapon is flagged as not weekly free, so ui_weapon passes false on
                    // to ui_4v4Pipei.
                    ui_weapon.getMe().Setweeksfree(false);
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
        // Clearing the field leaves the previous quote on screen.
        if (str == string.Empty)
        {
            return;
        }
        try
        {
            // A negative count yields a negative quote. Bad text shows a format message and then
            // rethrows out of the listener.
            setString("是否花费" +checked(price*int.Parse(str)).ToString()+"金币购买" +  Name);         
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
        // Assumes a child with PromptBtn exists; GetComponentInChildren returns null otherwise.
        PromptBtn _PromptBtn = GetComponentInChildren<PromptBtn>();
        _PromptBtn.m_OnPromptBtnback_callback = _OnPromptBtnback_callback;
    }
    public void setCallBackFunc_Cancel(OnPromptBtnback_no _OnPromptBtnback_callback)
    {
        PromptBtn_no _PromptBtn = GetComponentInChildren<PromptBtn_no>();
        _PromptBtn.m_OnPromptBtnback_no_callback = _OnPromptBtnback_callback;
    }

    public void Update()
    {

    }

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
