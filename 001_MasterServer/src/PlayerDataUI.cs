/*
 * Drives the head-of-screen player panel. Start copies the current icon path into Account, looks
 * up the gold and stamina children by path, and wires three buttons to open the top-up, stamina
 * and player-info panels. Update then rewrites the icon, name, level, gold and stamina texts from
 * Account and DataMgr every frame, so those values stay current without events. ShowGoldUI and
 * HideGoldUI toggle the "Gold" and "tili" groups together.
 */
using UnityEngine;
using UnityEngine.UI;

class PlayerDataUI : BaseUI
{
	public Button m_AddGoldBtn;
	public Button m_IconBtn;
	public Image headImage;
	public Text playerlevel;
	public Text playerName;
	/// <summary>
	/// These three are not inspector fields. They are found in Start by child path, so renaming
	/// "Gold/playerGold", "tili/tiliplus" or "tili/playertili" in the prefab breaks them.
	/// </summary>
	private Text playerCold;
    private Button m_AddTiliBtn;
    private Text playertili;
    //// 初始化金币面板 ////
    void Start()
    {
        // The icon path from DataMgr is stored in Account before the first sprite load.
        Account.getMe().m_touxiang = DataMgr.getMe().m_Data.m_CurIconPath;
        headImage.sprite = Resources.Load<Sprite>(Account.getMe().m_touxiang);

        playerCold = this.transform.Find("Gold/playerGold").GetComponent<Text>();
        m_AddTiliBtn = this.transform.Find("tili/tiliplus").GetComponent<Button>();
        playertili = this.transform.Find("tili/playertili").GetComponent<Text>();
        

        m_AddGoldBtn.onClick.AddListener(OnAddGoldBtnClick);
        m_IconBtn.onClick.AddListener(OnIconBtnClick);
        m_AddTiliBtn.onClick.AddListener(OnAddTiliBtnClick);
    }
    void Update()
    {
        // Reloaded each frame from DataMgr. If Resources.Load finds no sprite at that path, a
        // fixed frame sprite is used so the image is never left empty.
        headImage.sprite = Resources.Load<Sprite>(DataMgr.getMe().m_Data.m_CurIconPath);
        if (headImage.sprite == null)
            headImage.sprite = Resources.Load<Sprite>("ui_new/ui_new/main/ui_dikuang2");
        playerName.text = Account.getMe().getPlayerName();
        playerlevel.text = Account.getMe().m_playerlevel.ToString();
        playerCold.text = Account.getMe().m_gold.ToString();
        UpdateTiliText(Account.getMe().m_tili.ToString());
    }

    /// 引导更改头像时，刷新头像
    public void UpdateIconImage()
    {
        headImage.sprite = Resources.Load<Sprite>(DataMgr.getMe().m_Data.m_CurIconPath);
    }
    /// 主界面显示金币面板 ///
    public void ShowGoldUI()
	{
		GameObject objGold = transform.Find("Gold").gameObject;
		objGold.SetActive(true);		
	    
		GameObject objTili = transform.Find("tili").gameObject;
		objTili.SetActive(true);
	}
	/// 主界面隐藏金币面板 ///
	public void HideGoldUI()
	{
		GameObject objGold = transform.Find("Gold").gameObject;
		objGold.SetActive(false);
		
		GameObject objTili = transform.Find("tili").gameObject;
		objTili.SetActive(false);
	}

    public void UpdateTiliText(string number)
    {
        // A m_Limittili of 1 means unlimited stamina. The text becomes the infinity sign, and the
        // plus button is disabled and greyed to half brightness.
        if (Account.getMe().m_Limittili == 1)
        {
            playertili.text = "∞";
            m_AddTiliBtn.enabled = false;
            m_AddTiliBtn.image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            playertili.text = number;
        }
    }

    /// 金币按钮事件 ///
    private void OnAddGoldBtnClick()
	{
		ui_ChongZhi.ShowOrHide(true);
	}
    /// 体力按钮事件 ///
    private void OnAddTiliBtnClick()
    {
        ui_tili.ShowOrHide(true);
    }
    /// 头像按钮事件 ///
    private void OnIconBtnClick()
	{
        ui_PlayerInfo.ShowOrHide(true);
    }
}
