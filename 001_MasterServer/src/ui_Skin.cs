/*
 * A skin shop panel. Skins from skinMgr fill the SkinBtn children and the current skin's colors
 * fill the ColorBtn children. The panel shows the image, description, skill texts, price and
 * badges for the current skin. Every method after Start reads m_curSkinBtn, which this class never
 * assigns itself; Start invokes the first SkinBtn's OnClick before UpdateUI. Each skin's color
 * choice lives in DataMgr's m_Skin_ColorMap under the skin id. Ownership comes from the skin's
 * SkinState: None, bought (e_GouMai) or worn (e_ChuanDai). Wearing records one global worn color
 * index and swaps the player character to the prefab derived from skin name and color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

internal class ui_Skin : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Skin");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    /// <summary>
    /// Reflects only what ShowOrHide last did; SwitchUIShow reads it to choose the opposite.
    /// </summary>
    private static bool Isshow = false;
    public Button m_AddGoldBtn;
    public Text playerCold;

    public Image m_SkinImage;

    public Text m_SkinName;

    public Text m_SkinIntroduce;

    public Text m_SkinPrice;

    public Text m_ShouChong;

    public Text m_Xianshi;

    public Text m_Zituiguang;

    public Text m_guanggao;

    public Image m_guanggaoimg;

    public Button m_BuyOrWearBtn;

    public Text m_skinzhudongName;

    public Text m_skinzhudonginfo;


    public Text m_skinbeidongName;

    public Text m_skinbeidonginfo;


    public Image m_skinzhudongIcon;

    public Image m_skinbeidongIcon;


    public Button m_WitchGuanggaoBtn;

    
    [HideInInspector]
    public SkinBtn m_curSkinBtn;

    SkinBtn[] m_SkinBtns;
    ColorBtn[] m_ColorBtns;

    /// <summary>
    /// Used by SetSkinIcon as the count of skin buttons filled so far.
    /// </summary>
    int m_SkinIndex;

    /// <summary>
    /// Used by SetColorIcon as the count of color buttons filled. The selected color comes from
    /// m_Skin_ColorMap, not from this field.
    /// </summary>
    int m_ColorIndex;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
        {

            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);

            Isshow = true;

        }
        else
        {

            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
            Isshow = false;
        }

    }

    public static void SwitchUIShow()
    {
        if (Isshow == true)
        {
            ShowOrHide(false);
        }
        else
        {
            ShowOrHide(true);
        }
    }

    /// <summary>
    /// Returns null unless the context is registered in ContextManager, so callers can test whether
    /// the panel is open.
    /// </summary>
    public static ui_Skin getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_Skin panel = go.GetComponent<ui_Skin>();
        return panel;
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

    public void Start()
    {
        m_SkinBtns = GetComponentsInChildren<SkinBtn>();
        m_ColorBtns = GetComponentsInChildren<ColorBtn>();
        InitSkinColorId();
        SetSkinIcon();
        // Selecting the first skin must happen before UpdateUI, which dereferences m_curSkinBtn
        // throughout.
        m_SkinBtns[0].OnClick();
        m_AddGoldBtn.onClick.AddListener(OnAddColdBtnClick);
        m_BuyOrWearBtn.onClick.AddListener(OnBuyOrWearBtnClick);
        m_WitchGuanggaoBtn.onClick.AddListener(OpenAdmob);
        ui_MainScene.getMe().GetComponentInChildren<PlayerDataUI>().HideGoldUI();
        UpdateUI();
    }

    /// <summary>
    /// The gold text is rewritten every frame, so a deduction in buycallback appears without an
    /// explicit refresh.
    /// </summary>
    public void Update()
    {
        playerCold.text = Account.getMe().m_gold.ToString();
    }


    /// <summary>
    /// The order matters. SetColorIcon must fill the color buttons before SetSkinImage reads a
    /// color name by index. UpdateAllColorState must set the worn flags before SetBuyOrWearBtnIcon
    /// reads them for a worn skin.
    /// </summary>
    public void UpdateUI()
    {
        SetColorIcon();
        SetSkinImage();
        ShowSkinInfo();
        UpdateAllColorState();

        SetBuyOrWearBtnIcon();
    }

    /// <summary>
    /// Seeds color index 0 for each skin id not yet in the map and leaves saved choices alone. For
    /// example, a saved {"3":2} with skins 3 and 5 becomes {"3":2,"5":0}.
    /// </summary>
    void InitSkinColorId()
    {

        foreach (SkinData skin in skinMgr.skinDatas)
        {
            if (DataMgr.getMe().m_Data.m_Skin_ColorMap.ContainsKey(skin.id.ToString()))
            {
                continue;
            }


            DataMgr.getMe().m_Data.m_Skin_ColorMap.Add(skin.id.ToString(), 0);
        }
    }

    /// <summary>
    /// Skins are assigned to buttons in list order. The skin with id 8 is skipped, and assignment
    /// stops when the buttons run out. Leftover buttons are deactivated. For example, six skins
    /// including id 8 and eight buttons fill buttons 0 to 4 and hide 5 to 7.
    /// </summary>
    public void SetSkinIcon()
    {
        m_SkinIndex = 0;
        skinMgr.getMe().UpdateSkinList();

        foreach (SkinData skin in skinMgr.skinDatas)
        {

            if (m_SkinIndex >= m_SkinBtns.Length)
            {
                return;
            }
            if (skin.id == 8)
            {
                continue;
            }
            m_SkinBtns[m_SkinIndex].SetSkin(skin);
            m_SkinIndex++;
        }

        for (int i = m_SkinIndex; i < m_SkinBtns.Length; i++)
        {
            m_SkinBtns[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes this panel before opening the recharge panel and flags that panel with m_IsUIContext.
    /// </summary>
    void OnAddColdBtnClick()
    {
        ShowOrHide(false);
        ui_ChongZhi.ShowOrHide(true);
        ui_ChongZhi.getMe().m_IsUIContext = true;


    }

    /// <summary>
    /// Color buttons past the skin's color count are cleared with an empty color. The border then
    /// goes to the skin's saved color index. That index must be below the number of color buttons
    /// or the array access throws.
    /// </summary>
    void SetColorIcon()
    {
        string skinName = m_curSkinBtn.m_SkinData.skinName;

        List<string> colors = skinMgr.getMe().GetAllColor(skinName);

        m_ColorIndex = 0;
        foreach (string color in colors)
        {
            if (m_ColorIndex >= m_ColorBtns.Length)
            {
                return;

            }
            m_ColorBtns[m_ColorIndex].SetColor(color);
            m_ColorBtns[m_ColorIndex].m_ColorIndex = m_ColorIndex;
            m_ColorIndex++;

        }

        for (int i = m_ColorIndex; i < m_ColorBtns.Length; i++)
        {
            m_ColorBtns[i].SetColor(string.Empty);
        }

        ColorBtn colorBtn = m_ColorBtns[GetCurColorIndex()];

        ShowColorBroder(colorBtn);
    }

    /// <summary>
    /// Exactly the button matching colorBtn gets its border on; all others are switched off.
    /// </summary>
    public void ShowColorBroder(ColorBtn colorBtn)
    {
        for (int i = 0; i < m_ColorBtns.Length; i++)
        {
            if (m_ColorBtns[i].Equals(colorBtn))
            {
                colorBtn.m_Brold.gameObject.SetActive(true);

            }
            else
            {
                m_ColorBtns[i].m_Brold.gameObject.SetActive(false);
            }
        }
    }

    void SetSkinImage()
    {
        string skinName = GetCurskinName();
        string colorName = GetCurColorName();

        string imagePath = skinMgr.getMe().GetSkinImage(skinName, colorName);
        m_SkinImage.sprite = Resources.Load<Sprite>(imagePath);
    }

    public int GetCurColorIndex()
    {
        int color = DataMgr.getMe().m_Data.m_Skin_ColorMap[m_curSkinBtn.m_SkinData.id.ToString()];
        return color;
    }

    string GetCurskinName()
    {
        return m_curSkinBtn.m_SkinData.skinName;
    }

    /// <summary>
    /// Reads the name from the color button, so SetColorIcon must already have run for the current
    /// skin.
    /// </summary>
    string GetCurColorName()
    {
        return m_ColorBtns[GetCurColorIndex()].m_ColorName;
    }

    /// <summary>
    /// This has a side effect: it writes m_CharacterPfbPath from skin and color before asking
    /// DataMgr for the current skin. The result therefore depends on that write. Note that it
    /// differs from GetCurskinName only in letter case.
    /// </summary>
    string GetCurSkinName()
    {
        string skin = string.Empty;
        string name = GetCurskinName();
        string color = GetCurColorName();

        DataMgr.getMe().m_Data.m_CharacterPfbPath = skinMgr.getMe().GetPrefabPath(name, color);
        skin = DataMgr.getMe().getCurPifu();


        return skin;
    }

    /// <summary>
    /// Enumerable.First throws on an empty active or passive collection. Owned skins, bought or
    /// worn, show "已拥有" with no badge. Otherwise the skin type chooses the badge, and only
    /// time-limited and ordinary skins also write a price.
    /// </summary>
    void ShowSkinInfo()
    {
        m_SkinName.text = m_curSkinBtn.m_SkinData.skinName;
        m_SkinIntroduce.text = m_curSkinBtn.m_SkinData.skinInfo;
        m_skinzhudongName.text = m_curSkinBtn.m_SkinData.active.First().Key + " :";
        m_skinzhudonginfo.text = m_curSkinBtn.m_SkinData.active.First().Value;
        m_skinbeidongName.text = m_curSkinBtn.m_SkinData.passive.First().Key + " :";
        m_skinbeidonginfo.text = m_curSkinBtn.m_SkinData.passive.First().Value;
        m_skinzhudongIcon.sprite = Resources.Load<Sprite>(CommonFunc.GetActiveSkillIconPathByID(m_curSkinBtn.m_SkinData.id));
        m_skinbeidongIcon.sprite = Resources.Load<Sprite>(CommonFunc.GetPassiveSkillIconPathByID(m_curSkinBtn.m_SkinData.id));
        // The ad image follows the skin type alone, even for skins already owned.
        if (m_curSkinBtn.m_SkinData.SkinType == SkinType.Advertising)
        {
            m_guanggaoimg.gameObject.SetActive(true);
        }
        else
        {
            m_guanggaoimg.gameObject.SetActive(false);
        }
        if (m_curSkinBtn.m_SkinData.SkinState == SkinState.e_GouMai ||
           m_curSkinBtn.m_SkinData.SkinState == SkinState.e_ChuanDai)
        {
            SetInfoActive(-1);

            m_SkinPrice.text = "已拥有";
            return;
        }


        if (m_curSkinBtn.m_SkinData.SkinType == SkinType.FirstFlush)
        {
            SetInfoActive(1);

        }
        else if (m_curSkinBtn.m_SkinData.SkinType == SkinType.TimeLimit)
        {
            SetInfoActive(2);
            m_SkinPrice.text = m_curSkinBtn.m_SkinData.skinPrice.ToString();
        }
        else if (m_curSkinBtn.m_SkinData.SkinType == SkinType.Promotion)
        {
            SetInfoActive(3);
        }
        else if (m_curSkinBtn.m_SkinData.SkinType == SkinType.Advertising)
        {
            SetInfoActive(4);
        }
        else
        {
            SetInfoActive(0);
            m_SkinPrice.text = m_curSkinBtn.m_SkinData.skinPrice.ToString();
        }
    }


    /// <summary>
    /// Codes 0 and -1 both show only the price. Code 2 adds the time-limit label to the price.
    /// Codes 1, 3 and 4 each show one badge with the price hidden. Any other value changes nothing.
    /// </summary>
    void SetInfoActive(int type)
    {
        if (type == 0)
        {
            m_SkinPrice.gameObject.SetActive(true);
            m_ShouChong.gameObject.SetActive(false);
            m_Xianshi.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(false);
            m_guanggao.gameObject.SetActive(false);
        }
        else if (type == 1)
        {
            m_SkinPrice.gameObject.SetActive(false);
            m_ShouChong.gameObject.SetActive(true);
            m_Xianshi.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(false);
            m_guanggao.gameObject.SetActive(false);
        }
        else if (type == -1)
        {
            m_SkinPrice.gameObject.SetActive(true);
            m_ShouChong.gameObject.SetActive(false);
            m_Xianshi.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(false);
            m_guanggao.gameObject.SetActive(false);
        }
        else if (type == 2)
        {
            m_SkinPrice.gameObject.SetActive(true);
            m_Xianshi.gameObject.SetActive(true);
            m_ShouChong.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(false);
            m_guanggao.gameObject.SetActive(false);
        }
        else if (type == 3)
        {
            m_SkinPrice.gameObject.SetActive(false);
            m_ShouChong.gameObject.SetActive(false);
            m_Xianshi.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(true);
            m_guanggao.gameObject.SetActive(false);
        }
        else if (type == 4)
        {
            m_SkinPrice.gameObject.SetActive(false);
            m_ShouChong.gameObject.SetActive(false);
            m_Xianshi.gameObject.SetActive(false);
            m_Zituiguang.gameObject.SetActive(false);
            m_guanggao.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// There is one global worn color index rather than one per skin. For example, a worn index of
    /// 2 flags color button 2 on whichever skin is being browsed.
    /// </summary>
    void UpdateAllColorState()
    {
        for (int i = 0; i < m_ColorBtns.Length; i++)
        {
            if (i == DataMgr.getMe().m_Data.m_ChuanDaiColorIndex)
            {
                m_ColorBtns[i].m_bChuanDaiState = true;
            }
            else
            {
                m_ColorBtns[i].m_bChuanDaiState = false;
            }

        }

    }
    /// <summary>
    /// Every skin named in the state map is rewritten: the current skin becomes worn and all others
    /// become bought. The keys are copied to a list first so entries can be rewritten during the
    /// loop. skinMgr then rebuilds its skin list.
    /// </summary>
    void UpdateAllSkinState()
    {

        List<string> skinInfo = new List<string>(DataMgr.getMe().m_Data.m_Skin_SkinStateMap.Keys);
        foreach (var info in skinInfo)
        {
            if (m_curSkinBtn.m_SkinData.skinName == info)
            {
                DataMgr.getMe().m_Data.m_Skin_SkinStateMap.AddOrReplace(info, SkinState.e_ChuanDai);
                continue;
            }

            DataMgr.getMe().m_Data.m_Skin_SkinStateMap.AddOrReplace(info, SkinState.e_GouMai);
        }
        skinMgr.getMe().UpdateSkinList();
    }

    /// <summary>
    /// The first block chooses between the buy/wear button and the watch-ad button. Unowned
    /// advertising skins get the ad button, enabled only for id 10 while the ad count WitchNum is
    /// below 15, or for id 11 once it reaches 15. For example, with a count of 7 only skin 10 can
    /// be unlocked. The switch below then sets the label.
    /// </summary>
    void SetBuyOrWearBtnIcon()
    {

        if (m_curSkinBtn.m_SkinData.SkinState == SkinState.None)
        {
            if (m_curSkinBtn.m_SkinData.SkinType == SkinType.Advertising)
            {
                m_WitchGuanggaoBtn.gameObject.SetActive(true);
                m_BuyOrWearBtn.gameObject.SetActive(false);
                m_WitchGuanggaoBtn.interactable = false;
                if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.WitchNum < 15 && m_curSkinBtn.m_SkinData.id == 10)
                {
                    m_WitchGuanggaoBtn.interactable = true;
                }
                else if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.WitchNum >= 15 && m_curSkinBtn.m_SkinData.id == 11)
                {
                    m_WitchGuanggaoBtn.interactable = true;
                }
            }
            else
            {
                m_WitchGuanggaoBtn.gameObject.SetActive(false);
                m_BuyOrWearBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            m_WitchGuanggaoBtn.gameObject.SetActive(false);
            m_BuyOrWearBtn.gameObject.SetActive(true);
        }



        switch (m_curSkinBtn.m_SkinData.SkinState)
        {
            // First-flush, promotion and advertising skins cannot be bought with gold.
            // Time-limited skins can be bought only while skinMgr.guoqing is nonzero; everything
            // else shows "购买".
            case SkinState.None:
                if (m_curSkinBtn.m_SkinData.SkinType == SkinType.FirstFlush ||
                    m_curSkinBtn.m_SkinData.SkinType == SkinType.Promotion ||
                    m_curSkinBtn.m_SkinData.SkinType == SkinType.Advertising)
                {
                    m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "无法购买";
                    m_BuyOrWearBtn.interactable = false;
                    return;

                }
                else if (m_curSkinBtn.m_SkinData.SkinType == SkinType.TimeLimit && skinMgr.getMe().guoqing == 0)
                {
                    m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "无法购买";
                    m_BuyOrWearBtn.interactable = false;
                    return;
                }

                m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "购买";
                m_BuyOrWearBtn.interactable = true;
                break;
            case SkinState.e_GouMai:
                m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "点击穿戴";
                m_BuyOrWearBtn.interactable = true;
                break;
            // A worn skin whose selected color differs from the worn color can still be worn in
            // that color.
            case SkinState.e_ChuanDai:
                if (m_ColorBtns[GetCurColorIndex()].m_bChuanDaiState == false)
                {
                    m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "点击穿戴";
                    m_BuyOrWearBtn.interactable = true;
                }
                else
                {
                    m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "已穿戴";
                    m_BuyOrWearBtn.interactable = false;
                }
                break;

            default:
                break;

        }



    }

    void OnBuyOrWearBtnClick()
    {
        switch (m_curSkinBtn.m_SkinData.SkinState)
        {
            case SkinState.None:
                ui_messageBox1.ShowOrHide(true);
                ui_messageBox1.getMe().setCallBackFunc(buycallback);
                ui_messageBox1.getMe().setCallBackFunc_Cancel(no_buycallback);
                ui_messageBox1.getMe().setString("是否花费"
                    + m_curSkinBtn.m_SkinData.skinPrice + "金币购买"
                    + m_curSkinBtn.m_SkinData.skinName + "皮肤");
                break;
            case SkinState.e_GouMai:
                // The state is set to worn before UpdateAllSkinState rewrites the whole map. The
                // color index is stored before UpdateAllColorState reads it. ChangeCharacter comes
                // last, because GetCurSkinName writes the prefab path it returns.
                m_curSkinBtn.m_SkinData.SkinState = SkinState.e_ChuanDai;
                DataMgr.getMe().m_Data.m_ChuanDaiColorIndex = GetCurColorIndex();
                UpdateAllSkinState();
                UpdateAllColorState();
                SetBuyOrWearBtnIcon();
                SetSkinIcon();
                Singleton<PlayerMgr>.Instance.ChangeCharacter(GetCurSkinName());

                break;
            // The skin is already worn, so only the worn color and the character change.
            case SkinState.e_ChuanDai:
                DataMgr.getMe().m_Data.m_ChuanDaiColorIndex = GetCurColorIndex();

                UpdateAllColorState();
                SetBuyOrWearBtnIcon();
                Singleton<PlayerMgr>.Instance.ChangeCharacter(GetCurSkinName());
                break;

            default:
                break;

        }

    }
    /// <summary>
    /// Runs from the confirm box. With enough gold, the price is reported through
    /// LoginServerMgr.UseMoney and also deducted locally. For example, 500 gold and a price of 300
    /// leave 200. The skin is then marked bought, worn immediately, and saved.
    /// </summary>
    void buycallback()
    {
        if (Account.getMe().m_gold >= m_curSkinBtn.m_SkinData.skinPrice)
        {
            ui_messageBox2.ShowOrHide(true);
            if (ui_messageBox2.getMe())
            {
                ui_messageBox2.getMe().setString("购买成功");

            }
            LoginServerMgr.getMe().UseMoney(m_curSkinBtn.m_SkinData.skinPrice);
            Account.getMe().m_gold -= m_curSkinBtn.m_SkinData.skinPrice;
            m_curSkinBtn.m_SkinData.SkinState = SkinState.e_GouMai;
            // The map stores the state under the skin name, which UpdateAllSkinState later
            // iterates.
            DataMgr.getMe().m_Data.m_Skin_SkinStateMap.Add(m_curSkinBtn.m_SkinData.skinName, m_curSkinBtn.m_SkinData.SkinState);
            TalkingDataPlugin.TrackEventWithLabel("皮肤购买", m_curSkinBtn.m_SkinData.skinName);
            SetBuyOrWearBtnIcon();
            Singleton<PlayerMgr>.Instance.ChangeCharacter(GetCurSkinName());
            // At this point the state is still bought, so SetBuyOrWearBtnIcon showed "点击穿戴"; these
            // two lines force the worn look.
            m_BuyOrWearBtn.GetComponentInChildren<Text>().text = "已穿戴";
            m_BuyOrWearBtn.interactable = false;
            DataMgr.getMe().m_Data.m_ChuanDaiColorIndex = GetCurColorIndex();
            m_ColorBtns[GetCurColorIndex()].m_bChuanDaiState = true;
            UpdateAllSkinState();
            UpdateAllColorState();
            SetSkinIcon();
            DataMgr.getMe().SaveData();
        }
        else
        {
            ui_messageBox2.ShowOrHide(true);
            if (ui_messageBox2.getMe())
            {
                ui_messageBox2.getMe().setString("金币不足，购买失败");
            }
        }
    }
    /// <summary>
    /// Cancelling only closes the confirm box; nothing is charged.
    /// </summary>
    void no_buycallback()
    {
        ui_messageBox1.ShowOrHide(false);
    }

    /// <summary>
    /// Opens the ad unlock panel and closes this one.
    /// </summary>
    void OpenAdmob()
    {
        ui_AdmobPifu.ShowOrHide(true);
        ShowOrHide(false);
    }

}
