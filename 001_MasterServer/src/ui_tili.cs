/*
 * Runs the stamina purchase panel, whose three buttons are wired in Start. The buy button asks for
 * confirmation in ui_messageBox1, and on confirm it spends 50 gold for 25 stamina. The second
 * button starts an in-app purchase through ui_MainScene's controller and logs an order to
 * TalkingData. The close button hides the panel.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ui_tili : BaseUI
{
    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_tili");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public Button goumai;
    public Button yongjiu;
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

    public static ui_tili getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }

        GameObject parent = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_tili ui = parent.GetComponent<ui_tili>();
        return ui;
    }

    void Start()
    {
        goumai.onClick.AddListener(GouMai);
        yongjiu.onClick.AddListener(Yongjiu);
        close.onClick.AddListener(Close);
    }

    void GouMai()
    {
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("是否花费50金币购买25体力？");
        ui_messageBox1.getMe().setCallBackFunc(delegate ()
        {
            // The gold check runs when the player confirms, not when the box opens. On success the
            // server is told through UseMoney, local gold drops by the same 50, and addTili sends
            // the 25 stamina.
            if (Account.getMe().m_gold >= 50)
            {
                LoginServerMgr.getMe().UseMoney(50);
                Account.getMe().m_gold -= 50;
                MasterServer.addTili.getMe().send(25);
            }
            else
            {
                ui_messageBox2.getMe().setString("金币不足");
            }

        });
        // Cancel only hides the box; nothing is spent.
        ui_messageBox1.getMe().setCallBackFunc_Cancel(() => { ui_messageBox1.ShowOrHide(false); });
    }

    void Yongjiu()
    {
        string productId = ui_MainScene.product_6;
        ui_MainScene.getMe().Controller.InitiatePurchase(productId);
        //统计
        string times = DateTime.Now.Year + "年" + DateTime.Now.Month + "月"
                    + DateTime.Now.Day + "日" + DateTime.Now.Hour + "时" + DateTime.Now.Minute + "分" + DateTime.Now.Second + "秒";
        // The order id joins the player id with the local time built above, down to the second.
        // The order is logged right after the purchase request starts, not when a purchase result
        // comes back.
        string orderId = "玩家id:" + Account.getMe().getPlayId() + ",时间:" + times;
        TalkingDataOrder mTDOder = TalkingDataOrder.CreateOrder(orderId, 12, "Tili");
        mTDOder.AddItem(productId, "永久体力购买", "永久体力", 12, 1);
        TalkingDataPlugin.OnPlaceOrder(Account.getMe().getPlayId().ToString(), mTDOder);

    }

    void Close()
    {
        ShowOrHide(false);
    }

}
