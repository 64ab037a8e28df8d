/*
 * Drives the in-match 4v4 HUD: two weapon grids with ammo, gold, kill and death counters, the
 * match clock, typed chat with a chat bar, and buttons for social, settings, friends, emoji and
 * reopening the waiting room. Setter methods are called with new values and rewrite the matching
 * text or grid. Weapon slots are numbered 1 and 2 in AddOrChangeWeapon, UpdateWBCount and the
 * change-weapon messages, but 0 and 1 in ShowBorder. Update, skipped on the server, pulses the
 * clock in the last minute and shows queued TipMgr4v4 tips one at a time, held apart by tipWaiting
 * and a TimerMgr callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_4v4fightRoom : BaseUI
{
    #region 静态成员
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4v4fightroom");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    /// <summary>
    /// 显示关闭UI
    /// </summary>
    /// <param name="flag"></param>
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

    /// <summary>
    /// 获取当前UI对象
    /// </summary>
    /// <returns></returns>
    public static ui_4v4fightRoom getMe()
    {
        // Returns null when the context is not in ContextManager's stack.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            return null;

        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_4v4fightRoom ui = obj.GetComponent<ui_4v4fightRoom>();
        return ui;
    }
    #endregion

    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public Button zhu;
    public Button fu;
    /// <summary>
    /// 设置按钮
    /// </summary>
    public Button settingBtn;
    /// <summary>
    /// 输入框按钮
    /// </summary>
    public InputField typingBtn;
    /// <summary>
    /// 社交按钮
    /// </summary>
    public Button shejiaoBtn;
    /// <summary>
    /// 最大输入限制
    /// </summary>
    public int Maxcontent = 21;
    /// <summary>
    /// 社交界面背影按钮
    /// </summary>
    public Button friend;
    public GameObject shejiaoBg;
    /// <summary>
    /// 社交界面选中东西
    /// </summary>
    public GameObject xuanzhong;
    /// <summary>
    /// 快速匹配按钮
    /// </summary>
    public Button uipipei;
    /// <summary>
    /// Index 0 is the primary grid and index 1 the secondary, so at least two entries are needed.
    /// </summary>
    public weaponGrid4v4[] weaponGrids;
    public Text gold;
    public Text timetext;
    public Text hongjisha;
    public Text lanjisha;
    public Text jisha_self;
    public Text siwang_self;
    /// <summary>
    /// 表情按钮
    /// </summary>
    public Button m_EmojiBtn;
    public EmojiUI_4v4 m_EmojiUI;
    /// <summary>
    /// Text of the chat bar, cached when the bar opens in OntypingBtnClick and then kept in step
    /// with the typed text.
    /// </summary>
    private Text _text;
    /// <summary>
    /// Social panel open state, flipped by OnShejiaoBtnClick.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Countdown to the next clock pulse; it starts at 0, so the first pulse fires on the first
    /// frame after timeflag is set.
    /// </summary>
    float timer;
    /// <summary>
    /// True while a tip is on screen and its TimerMgr callback has not run yet; it blocks the next
    /// pop.
    /// </summary>
    private bool tipWaiting;
    /// <summary>
    /// Set by SetTime once 60 seconds or fewer remain; this class only sets it.
    /// </summary>
    public bool timeflag;
    /// <summary>
    /// 等待开始标题背景
    /// </summary>
    public GameObject titleBg_waiting;
    /// <summary>
    /// 游戏开始标题背景
    /// </summary>
    public GameObject titleBg;
    static TimerHandler lk;
    // Use this for initialization
    void Start()
    {
        zhu.onClick.AddListener(ChangeToZhuWeapon);
        fu.onClick.AddListener(ChangeToFuWeapon);
        settingBtn.onClick.AddListener(OnsettingBtnClick);
        typingBtn.onValueChanged.AddListener(OntypingBtnClick);
        typingBtn.onEndEdit.AddListener(OntypingBtnEndClick);
        shejiaoBtn.onClick.AddListener(OnShejiaoBtnClick);
        uipipei.onClick.AddListener(OnUipipeiBtnClick);
        friend.onClick.AddListener(onFriend);
		m_EmojiBtn.onClick.AddListener (EmojiBtn_Onclick);
        // Both grids start empty, primary then secondary.
        initweaponui();
    }

    public void SetBulejishaui(int _count)
    {
        lanjisha.text = _count.ToString();
    }

    public void SetRedjishaui(int _count)
    {
        hongjisha.text = _count.ToString();
    }

    public void SetGoldUI(int _gold)
    {
        gold.text = _gold.ToString();
    }

    public void initweaponui()
    {
        weaponGrids[0].SetWeapon(E_WeaponType.None, true);
        weaponGrids[1].SetWeapon(E_WeaponType.None, false);
    }

    public void SetWeaponUI(E_WeaponType zhu, E_WeaponType fu)
    {
        weaponGrids[0].SetWeapon(zhu, true);
        weaponGrids[1].SetWeapon(fu, false);
    }

    /// <summary>
    /// i is 1-based: 1 writes the primary grid, 2 the secondary, and other values are ignored.
    /// </summary>
    public void AddOrChangeWeapon(int i, E_WeaponType t)
    {
        if (i == 1)
        {
            weaponGrids[i - 1].SetWeapon(t, true);
        }
        else if (i == 2)
        {
            weaponGrids[i - 1].SetWeapon(t, false);
        }
    }

    public void UpdateWBCount(int i, int count, int total)
    {
        // Also 1-based, so i must be 1 or 2.
        weaponGrids[i - 1].UpdateBulletCount(count, total);
    }

    public void ChangeToZhuWeapon()
    {
        // Any reload in progress on the local player is stopped before asking to switch to slot 1;
        // without a local player nothing is sent.
        Player_4v4 myself = p4v4ClientRoomMgr.getMe().getMySelf();
        if (myself != null)
        {
            myself.GetComponent<BehaviorControl_4v4>().StopReloadingWeaponAmmo();
            M4v4ClientMsgChangeWeapon.getMe().SendChangeWeapon(1);
        }
    }

    public void ChangeToFuWeapon()
    {
        Player_4v4 myself = p4v4ClientRoomMgr.getMe().getMySelf();
        if (myself != null)
        {
            myself.GetComponent<BehaviorControl_4v4>().StopReloadingWeaponAmmo();
            M4v4ClientMsgChangeWeapon.getMe().SendChangeWeapon(2);
        }
    }

    public void ShowBorder(int i)
    {
        // 0-based, unlike the weapon methods: 0 highlights the primary, 1 the secondary, and other
        // values leave both borders as they were.
        if (i == 0)
        {
            weaponGrids[0].m_border.SetActive(true);
            weaponGrids[1].m_border.SetActive(false);
        }

        if (i == 1)
        {
            weaponGrids[0].m_border.SetActive(false);
            weaponGrids[1].m_border.SetActive(true);
        }
    }

    public void SetTime(int _count)
    {
        // Seconds become minutes and zero-padded seconds; 125 shows 2:05, and 60 shows 1:00 and
        // also turns on the pulse.
        int _minute = _count / 60;
        int _second = _count % 60;

        timetext.text = _minute + ":" + _second.ToString("00");



        if (_count <= 60)
        {
            timeflag = true;
        }
    }

    void Update()
    {
        //服务器跳过
        if (CommonConstants.isServer)
            return;

        // In the last minute the clock's Animator gets the scale trigger every 3 seconds.
        if (timeflag)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timetext.GetComponent<Animator>().SetTrigger("scale");
                timer = 3f;
            }
        }

        // A waiting tip is only released when no tip is being held on screen.
        if (TipMgr4v4.getMe().Count > 0 && !tipWaiting)
        {
            TipMgr4v4.getMe().NeedPop = true;
        }

        if (TipMgr4v4.getMe().NeedPop)
        {
            // pop can return null, which ends this frame's update with NeedPop still set, so it
            // tries again next frame.
            Tipdata data = TipMgr4v4.getMe().pop();

            if (data == null)
            {
                return;
            }

            tip4v4 _tip = Singleton<UIManager>.getMe().Get4v4Tip().GetComponent<tip4v4>();

            _tip.settip(data);

            TipMgr4v4.getMe().NeedPop = false;
            tipWaiting = true;

            // The callback, registered with TimerMgr with 0.7 as its time, clears the hold and
            // asks for the next pop, which spaces tips out.
            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(delegate
            {
                tipWaiting = false;
                TipMgr4v4.getMe().NeedPop = true;
            })
            , 0.7f, 1);
           
        }   
    }

    public void updateUi()
    {
        // The waiting title shows until M4v4Mgr reports the game as started.
        if (!SingletonCurScene<M4v4Mgr>.getMe().GetGameStart())
        {
            titleBg.SetActive(false);
            titleBg_waiting.SetActive(true);
        }
        else
        {
            titleBg.SetActive(true);
            titleBg_waiting.SetActive(false);
        }
    }

    public void onFriend()
    {
        UI_FightFriend.ShowOrHide(true);
        MasterServer.updateFriendList.getMe().send();
    }

    /// <summary>
    /// 更新自己击杀
    /// </summary>
    /// <param name="_count"></param>
    public void updatejisha_self(int _count)
    {
        jisha_self.text = _count.ToString();
    }

    /// <summary>
    /// 更新自己死亡
    /// </summary>
    /// <param name="_count"></param>
    public void updatesiwang_self(int _count)
    {
        siwang_self.text = _count.ToString();
    }

    void OnUipipeiBtnClick()
    {
        // ui_4v4Pipei.ShowOrHide refuses and shows a message box if the game has already started.
        ui_4v4Pipei.ShowOrHide(true);
    }

    void OnShejiaoBtnClick()
    {
        flag = !flag;

        if (flag)
        {
            shejiaoBg.SetActive(true);
            xuanzhong.SetActive(true);
        }
        else
        {
            shejiaoBg.SetActive(false);
            xuanzhong.SetActive(false);
        }
    }

    void OnsettingBtnClick()
    {
        ui_4v4setting.ShowOrHide(true);
    }

    void OntypingBtnClick(string s)
    {
        // The chat bar opens and its Text is cached only when InputBtn.m_Canshowbar is set; later
        // keystrokes reuse the cached Text.
        if (InputBtn.m_Canshowbar) {
            ui_chatBar.ShowOrHide(true);
            _text = ui_chatBar.getMe().GetComponentInChildren<Text>();

        }
        if (_text != null)
        {
            // Input is capped before it is copied to the bar; 25 typed characters keep the first
            // 21.
            SetContentLength();
            _text.text = typingBtn.text;
        }
    }

    void OntypingBtnEndClick(string s)
    {
        // The field is cleared, non-empty text goes through pingbiziMgr.ShieldKeyWords before
        // sending, then the bar closes and m_Canshowbar is reset, so the next typing must be
        // enabled again.
        typingBtn.text = string.Empty;
        if (!string.IsNullOrEmpty(s))
        {
            string str = pingbiziMgr.ShieldKeyWords(s);
            M4v4ClientMsgChat.getMe().SendStrToServer(str);
        }
        if (_text != null)
        {    
            _text.text = string.Empty;
        }
        ui_chatBar.ShowOrHide(false);
        InputBtn.m_Canshowbar = false;
    }

    private void SetContentLength()
    {
        // Any text at or over Maxcontent is cut to exactly Maxcontent characters.
        if (typingBtn.text.Length >= Maxcontent)
        {
            typingBtn.text = typingBtn.text.Substring(0, Maxcontent).ToString();
        }
    }
	/// <summary>
	/// 表情按钮点击事件
	/// </summary>
	private void EmojiBtn_Onclick()
	{
			// Flips the emoji panel based on whether it is currently active in the hierarchy.
			if (m_EmojiUI.gameObject.activeInHierarchy)
			{
				m_EmojiUI.gameObject.SetActive (false);

			} else {
				m_EmojiUI.gameObject.SetActive (true);
			}

	}
}
