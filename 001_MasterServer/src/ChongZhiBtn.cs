/*
 * Purchase button that turns its Inspector slot number into a product id from ui_MainScene. On
 * click it starts the purchase through the main scene's controller and records a matching order
 * with TalkingData. Start must run before a click so that GetID has set id.
 */
#region  命名空间自动生成
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#endregion

/// <summary>
/// ChongZhiBtn类
/// </summary>
public class ChongZhiBtn : MonoBehaviour
{
    /// <summary>
    /// Slot number chosen in the Inspector. GetID maps 1 to 6 to a product id; any other value
    /// leaves id unchanged.
    /// </summary>
    public int num;
    public int m_Jinbi;
    public int m_Jinbi2;
    public bool m_IsYueKa;
    public Button m_BuyButton;
    [HideInInspector]
    public bool m_bSelect;

    public GameObject m_Border;
    public string id;
    private Button m_btn;

    #region LifeCircle
    private void Start()
    {
        m_BuyButton.onClick.AddListener(OnPurchaseClicked);

        GetID();
    }
    #endregion

    public void OnPurchaseClicked()
    {
        logMgr.log("充值:" + id);
        ui_MainScene.getMe().Controller.InitiatePurchase(id);

        string curtime = System.DateTime.Now.Year + "年" + System.DateTime.Now.Month + "月" + System.DateTime.Now.Day + "日" + System.DateTime.Now.Hour + "时" + System.DateTime.Now.Minute + "分" + System.DateTime.Now.Second + "秒";
        // The player id and a local timestamp make up the order payload passed to CreateOrder.
        string payload = "玩家id:" + Account.getMe().getPlayId().ToString() + ",时间:" + curtime;

        // m_Jinbi2 is the order amount in CNY. The item entry gets m_Jinbi as a string and
        // m_Jinbi2 as its amount, with a quantity of 1.
        TalkingDataOrder order = TalkingDataOrder.CreateOrder(payload, this.m_Jinbi2, "CNY");
        order.AddItem(this.id, "充值", this.m_Jinbi.ToString(), this.m_Jinbi2, 1);

        TalkingDataPlugin.OnPlaceOrder(Account.getMe().getPlayId().ToString(), order);
    }


    void GetID()
    {
        switch(num)
        {
            case 1:
                id = ui_MainScene.product_1;
                break;
            case 2:
                id = ui_MainScene.product_2;
                break;
            case 3:
                id = ui_MainScene.product_3;
                break;
            case 4:
                id = ui_MainScene.product_4;
                break;
            case 5:
                id = ui_MainScene.product_5;
                break;
            case 6:
                id = ui_MainScene.product_6;
                break;
        }
    }

}
