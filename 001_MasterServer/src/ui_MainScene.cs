/*
 * Main lobby panel that also acts as the Unity IAP store listener. Awake registers six consumable
 * Google Play products whose ids come from game config. When a purchase arrives, a coroutine
 * reconnects the player websocket up to five times. It then maps the product id to an index from 0
 * to 5 and sends the receipt's inner json to the server for verification. Ad rewards follow the
 * same reconnect pattern and then dispatch by ad type. OnPause and OnResume hide and restore the
 * lobby's child buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using Newtonsoft.Json;
using System;
using System.Text;
using System.Collections.Generic;

class ui_MainScene : BaseUI ,IStoreListener
{
    /// <summary>
    /// Empty until InitPurchasing reads them from config. ChonglianPay compares purchased ids
    /// against them in this order, so their order sets the pay index.
    /// </summary>
    public static string product_1 = string.Empty;
    public static string product_2 = string.Empty;
    public static string product_3 = string.Empty;
    public static string product_4 = string.Empty;
    public static string product_5 = string.Empty;
    public static string product_6 = string.Empty;

    /// <summary>
    /// The prefab path and this single context are the key that ShowOrHide and getMe both use to
    /// reach the panel.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_MainScene");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    /// <summary>
    /// Set only in OnInitialized. IsInitialized needs both this and mExtensionProvider to be
    /// non-null.
    /// </summary>
    IStoreController m_controller;
    IExtensionProvider mExtensionProvider;

    ConfigurationBuilder builder;

    bool ISGoogle = true;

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
    /// Returns null when the context is not on ContextManager's stack. Otherwise it returns the
    /// component on the object UIManager holds for this UI type.
    /// </summary>
    public static ui_MainScene getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parentUI = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);

        ui_MainScene ui = parentUI.GetComponent<ui_MainScene>();


        return ui;
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // GameObject.Find uses absolute scene paths, so the panel must sit at
        // "Canvas/ui_MainScene". After showing the two buttons, it requests the version from
        // LoginServerMgr.
        GameObject.Find("Canvas/ui_MainScene/shezhi").SetActive(true);
        GameObject.Find("Canvas/ui_MainScene/jiaocheng").SetActive(true);

        LoginServerMgr.getMe().GetVersion();
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);        
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        // Hides seven children while another panel is on top. OnResume restores the same seven.
        GameObject.Find("Canvas/ui_MainScene/shezhi").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/jiaocheng").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/friend").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/Invite").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/Share").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/bug").SetActive(false);
        GameObject.Find("Canvas/ui_MainScene/Mailbox").SetActive(false);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        // transform.Find searches this object's children and also returns inactive ones. These
        // children were left inactive by OnPause.
        transform.Find("shezhi").gameObject.SetActive(true);
        transform.Find("jiaocheng").gameObject.SetActive(true);
        transform.Find("friend").gameObject.SetActive(true);
        transform.Find("Invite").gameObject.SetActive(true);
        transform.Find("Share").gameObject.SetActive(true);
        transform.Find("bug").gameObject.SetActive(true);
        transform.Find("Mailbox").gameObject.SetActive(true);
    }





    void Awake()
    {
        // Purchasing setup runs in Awake, before Start, followed by a request to read items from
        // the server.
        InitPurchasing();
        MasterServer.msg_readItems.getMe().send();
    }

    void Start()
    {
        // Sends the time-limit request with the player id string from Account.
        LoginServerMgr.getMe().SendtimeLimit(Account.getMe().getPlayIdStr());
    }

    public IStoreController Controller{
        get {
            return m_controller;
        }
    }

    bool IsInitialized()
    {
        return m_controller != null && mExtensionProvider != null;
    }
    public void InitPurchasing()
    {
        // Once OnInitialized has stored both objects, later calls return here and do not register
        // the products again.
        if (IsInitialized())
        {
            return;
        }

        // Each id is read from the config field through GameConfigMgr.GetString.
        product_1 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_1);
        product_2 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_2);
        product_3 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_3);
        product_4 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_4);
        product_5 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_5);
        product_6 = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_6);

        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        builder = ConfigurationBuilder.Instance(module);
        
        // Each product uses the same string as its own id and as its Google Play store id.
        builder.AddProduct(product_1, ProductType.Consumable, new IDs { { product_1, GooglePlay.Name } });        
        builder.AddProduct(product_2, ProductType.Consumable, new IDs { { product_2, GooglePlay.Name } });
        builder.AddProduct(product_3, ProductType.Consumable, new IDs { { product_3, GooglePlay.Name } });
        builder.AddProduct(product_4, ProductType.Consumable, new IDs { { product_4, GooglePlay.Name } });
        builder.AddProduct(product_5, ProductType.Consumable, new IDs { { product_5, GooglePlay.Name } });
        builder.AddProduct(product_6, ProductType.Consumable, new IDs { { product_6, GooglePlay.Name } });

        // Initialization finishes later. The result arrives through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_controller = controller;
        mExtensionProvider = extensions;

        Debug.Log("----------------初始化成功---------------------");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Failure is only logged. m_controller stays null, so a later InitPurchasing call would
        // run the setup again.
        Debug.Log("----------------初始化失败-------------------- -：" + error);
    }

    /// <summary>
    /// 购买成功的处理
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        logMgr.log("IAP成功");
        // The coroutine runs on later frames, after this method has already returned Complete to
        // Unity IAP.
        StartCoroutine(ChonglianPay(e));

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 购买失败的处理
    /// </summary>
    public void OnPurchaseFailed(Product e, PurchaseFailureReason p)
    {
        logMgr.log("IAP失败");
        logMgr.log("失败原因：" + p.ToString());
    }

    IEnumerator ChonglianPay(PurchaseEventArgs e)
    {
        // Makes up to five attempts, each checking the socket and, if it is not alive, starting an
        // async connect and waiting one second. For example, if the socket is down at i=0 and
        // alive at i=1, the loop connects once, waits, and breaks.
        for(int i = 0;i<5;i++)
        {
            if(MasterServer.playerwebsocketMgr.getMe().getWS() != null && MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
            {
                break;
            }
            logMgr.log("购买重连！");
            MasterServer.playerwebsocketMgr.getMe().connentAsync();
            yield return new WaitForSeconds(1);
        }

        if (MasterServer.playerwebsocketMgr.getMe().getWS() != null && MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
        {
            int payid = -1;
            // Ordinal comparison maps product_1 through product_6 to 0 through 5. An id that
            // matches none leaves payid at -1, and that value is still sent.
            if (string.Equals(e.purchasedProduct.definition.id, product_1, StringComparison.Ordinal))
            {
                payid = 0;
            }

            else if (string.Equals(e.purchasedProduct.definition.id, product_2, StringComparison.Ordinal))
            {
                payid = 1;
            }
            else if (string.Equals(e.purchasedProduct.definition.id, product_3, StringComparison.Ordinal))
            {
                payid = 2;
            }
            else if (string.Equals(e.purchasedProduct.definition.id, product_4, StringComparison.Ordinal))
            {
                payid = 3;
            }
            else if (string.Equals(e.purchasedProduct.definition.id, product_5, StringComparison.Ordinal))
            {
                payid = 4;
            }
            else if (string.Equals(e.purchasedProduct.definition.id, product_6, StringComparison.Ordinal))
            {
                payid = 5;
            }

            // The receipt is JSON holding Store and Payload, and Payload is itself a JSON string
            // holding json and signature. The Dictionary indexer throws if any of these keys is
            // absent. Only json and payid go to payyanzheng.
            Dictionary<string, object> dict1 = (Dictionary<string, object>)MiniJson.JsonDecode(e.purchasedProduct.receipt);
            string Store = (string)(dict1["Store"]);
            string Payload = (string)(dict1["Payload"]);
            Dictionary<string, object> dict2 = (Dictionary<string, object>)MiniJson.JsonDecode(Payload);
            string json = (string)(dict2["json"]);
            string signature = (string)(dict2["signature"]);

            logMgr.log("发送服务器验证");
            LoginServerMgr.getMe().payyanzheng(json,payid);
        }
        else
        {
            // If the socket is still not alive after five tries, the only result is a message in
            // ui_messageBox2.
            ui_messageBox2.getMe().setString("网络断开，无法连接!");
        }
    }

    /// <summary>
    /// Entry point for ad rewards. The work runs in a coroutine so reconnect waits do not block the
    /// frame.
    /// </summary>
    public void GetAdmobReward(E_AdmobType e_AdmobType)
    {
        StartCoroutine(ChonglianAdmob(e_AdmobType));
    }
    IEnumerator ChonglianAdmob(E_AdmobType e_AdmobType)
    {
        for (int i = 0; i < 5; i++)
        {
            if (MasterServer.playerwebsocketMgr.getMe().getWS() != null && MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
            {
                break;
            }
            logMgr.log("看广告重连！");
            // Unlike the purchase path, this calls updateConnect before each connentAsync.
            MasterServer.playerwebsocketMgr.getMe().updateConnect();
            MasterServer.playerwebsocketMgr.getMe().connentAsync();
            yield return new WaitForSeconds(1);
        }

        // If the socket is still down after retries, a message is shown and no reward is sent.
        if (MasterServer.playerwebsocketMgr.getMe().getWS() == null || !MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
        {
            ui_messageBox2.getMe().setString("网络断开，无法连接!");
            yield break;
        }

        switch (e_AdmobType)
        {
            case E_AdmobType.Witch:
                // The Witch reward sends LimitTili with false and true. Gold and Pifu go to their
                // own helpers below.
                MasterServer.LimitTili.getMe().send(false, true);
                break;
            case E_AdmobType.Gold:
                AdmobAddGold();
                break;
            case E_AdmobType.Pifu:
                AdmobGetpifu();
                break;
        }
    }

    private void AdmobAddGold()
    {
        // Sends 30 gold, records the view in AdMobMgr, and defers a success popup through TimerMgr
        // whose "+30" label matches the amount sent.
        MasterServer.addGold.getMe().send(30);   
        SingletonCurScene<AdMobMgr>.getMe().SaveGoldWitch();
        Singleton<TimerMgr>.getMe().CreateTimer(() =>
        {
            UI_ExchangeSuccess.ShowOrHide(true);
            UI_ExchangeSuccess.getMe().UpdateUI("ui_new/ui_new/store/gold", "+30");
        }, 0.2f, 1);
    }

    private void AdmobGetpifu()
    {
        // The skin reward only records the view through AdMobMgr. Nothing is sent to the server
        // here.
        SingletonCurScene<AdMobMgr>.getMe().SavepifuWitch();
    }
}
