/*
 * Runs the 4v4 waiting-room panel: it draws the seats, owner controls, ready button, room name and
 * password, chat and weapon picks from the room held in ui_4v4pipeiMgr.m_roominfo. Callers reach
 * it through the static ShowOrHide and getMe helpers, and getMe only finds the instance while its
 * context is registered with ContextManager. UpdateroomUI stores each incoming room, redraws every
 * seat slot by seat number, then reports the local player's team, which GetPos and Getteam derive
 * from that same stored room. Button handlers turn user actions into outgoing messages.
 * DeductWeapon later removes only the weapons that were not flagged as random picks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MasterServer;

public class ui_4v4Pipei : BaseUI
{
    #region 静态成员
    /// <summary>
    /// Prefab path and context used by every static helper here to show, hide and look up this
    /// panel.
    /// </summary>
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4v4Pipei");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    /// <summary>
    /// 显示关闭UI
    /// </summary>
    /// <param name="flag"></param>
    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            // While a 4v4 game is already running the panel is not opened, and a message box says
            // so instead.
            if (SingletonCurScene<M4v4Mgr>.getMe().GetGameStart())
            {
                ui_messageBox2.ShowOrHide(true);
                ui_messageBox2.getMe().setString("4v4已经开始");
                return;
            }
            // getMe returns null unless this context is in ContextManager's stack, so the refresh
            // with the stored room comes after showUI.
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
            getMe().UpdateroomUI(ui_4v4pipeiMgr.m_roominfo);
            Singleton<UIManager>.Instance.HideUITrue(_ReloadingRoomUIContext, true);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUITrue(_ReloadingRoomUIContext, false);
        }
    }
    /// <summary>
    /// 判断此UI是否正在显示
    /// </summary>
    /// <returns></returns>
	public static bool isShow()
	{
		return Singleton<UIManager>.Instance.isShow(_ReloadingRoomUIContext);
	}
    /// <summary>
    /// 获取当前UI对象
    /// </summary>
    /// <returns></returns>
	public static ui_4v4Pipei getMe()
    {
        // Returns null when the panel isn't registered, its GameObject is missing, or the object
        // has no ui_4v4Pipei component, so callers must check the result.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
            return null;
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (obj == null)
            return null;
        ui_4v4Pipei ui = obj.GetComponent<ui_4v4Pipei>();
        if (ui == null)
        {
            return null;
        }
        return ui;
    }
    #endregion
    /// <summary>
    /// Redraws the panel from a room snapshot and keeps it as the shared room; a null snapshot
    /// leaves everything unchanged, including the team report.
    /// </summary>
    public void UpdateroomUI(_4v4RoomInfo _roominfo)
    {
        if (_roominfo == null)
            return;
        ui_4v4pipeiMgr.m_roominfo = _roominfo;
        roomid.text = ui_4v4pipeiMgr.m_roominfo.id;
        mima.text = ui_4v4pipeiMgr.m_roominfo.mima;
        roomName.text = ui_4v4pipeiMgr.m_roominfo.name;
        int count = ui_4v4pipeiMgr.m_roominfo.play.Length;
        // Seat of the local player, taken before the loops; it is 0 if the player is not in the
        // room.
        int curpos = GetPos();
        // Finds the owner's seat by matching the owner id against each player; if no player
        // matches, m_ower keeps its previous value.
        for (int i = 0; i < count; i++)
        {
            if (ui_4v4pipeiMgr.m_roominfo.fangzhu == ui_4v4pipeiMgr.m_roominfo.play[i].playid)
            {
                m_ower = ui_4v4pipeiMgr.m_roominfo.play[i].pos;
                break;
            }
        }
        // posplay[k] is the seat of play[k], so IndexOf(seat) maps a seat back to the player
        // record sitting there; if two players share a seat the first one wins.
        List<int> posplay = new List<int>();
        for (int i = 0; i < ui_4v4pipeiMgr.m_roominfo.play.Length; i++)
        {
            posplay.Add(ui_4v4pipeiMgr.m_roominfo.play[i].pos);
        }
        // Slots are indexed by seat number, so seat 5 always lands in pipei_4v4Players[5] whatever
        // order the players arrive in.
        for (int i = 0; i < pipei_4v4Players.Length; i++)
        {
            if (posplay.Contains(i))
            {
                int index = posplay.IndexOf(i);
                pipei_4v4Players[i].Set4v4_Player(ui_4v4pipeiMgr.m_roominfo.play[index], m_ower, curpos);
                // Owner view: the owner's own slot has no kick button, every other occupied slot
                // gets one, and the name and password fields become editable.
                if (Account.getMe().getPlayIdStr() == ui_4v4pipeiMgr.m_roominfo.fangzhu)//自己为房主
                {
                    if (m_ower == i)
                    {
                        startgame.transform.Find("Text").GetComponent<Text>().text = "开始游戏";
                        pipei_4v4Players[i].HideclosePlayerBtn();
                    }
                    else
                        pipei_4v4Players[i].ShowclosePlayerBtn();
                    roomName.interactable = true;
                    mima.interactable = true;
                }
                else
                {
                    roomName.interactable = false;
                    mima.interactable = false;
                    pipei_4v4Players[i].HideclosePlayerBtn();
                    // Non-owners see the start button as a ready toggle for their own record:
                    // ready shows '取消准备' at half opacity, not ready shows '点击准备' at full opacity.
                    for (int j = 0; j < ui_4v4pipeiMgr.m_roominfo.play.Length; j++)
                    {
                        if (Account.getMe().getPlayIdStr() == ui_4v4pipeiMgr.m_roominfo.play[j].playid)
                        {
                            bool flag = ui_4v4pipeiMgr.m_roominfo.play[j].zhunbei;
                            startgame.transform.Find("Text").GetComponent<Text>().text = flag ? "取消准备" : "点击准备";
                            startgame.image.color = new Color(startgame.image.color.r, startgame.image.color.g, startgame.image.color.b, flag ? 0.5f : 1f);
                        }
                    }
                }
                pipei_4v4Players[i].HidechangePlayerBtn();
            }
            else
            {
                // Empty seats are cleared and offer the change button, which sends that seat
                // through onchangePlayer.
                pipei_4v4Players[i].NoroomState();
                pipei_4v4Players[i].ShowchangePlayerBtn();
            }
        }
        // Sent on every redraw so the reported team follows the seat; moving from seat 2 to seat 6
        // switches the report from 蓝队 to 红队.
        SendTeam();
    }
    /// <summary>
    /// Ignored with no room data or once the game has started; the owner sends _4v4StartGame,
    /// everyone else sends _4v4ReadGo.
    /// </summary>
    public void onStartGameClick()
    {
        if (ui_4v4pipeiMgr.m_roominfo == null)
            return;
        if (SingletonCurScene<M4v4Mgr>.getMe().GetGameStart())
            return;
        logMgr.log("开始游戏！");
        if (Account.getMe().getPlayIdStr() == ui_4v4pipeiMgr.m_roominfo.fangzhu)
            _4v4StartGame.getMe().send();
        else
            _4v4ReadGo.getMe().send();
    }
    //踢人
    public void onclosePlayer(int _pos)
    {
        // Looks up the player id at the given seat; if the seat is empty, the empty string is what
        // gets sent.
        string id = string.Empty;
        for (int i = 0; i < ui_4v4pipeiMgr.m_roominfo.play.Length; i++)
        {
            if (_pos == ui_4v4pipeiMgr.m_roominfo.play[i].pos)
            {
                id = ui_4v4pipeiMgr.m_roominfo.play[i].playid;
                break;
            }
        }
        _4v4Tiren.getMe().send(id);
    }
    //换房主
    public void onchangePlayer(int _pos)
    {
        // Sends the chosen seat with the current room id, so room data must already be set.
        _4v4ChanageOwer.getMe().send(_pos, ui_4v4pipeiMgr.m_roominfo.id);
    }
    /// <summary>
    /// 设置随机武器
    /// </summary>
    /// <param name="weapons"></param>
    public void SetWeeksweapon(int[] weapons)
    {
        // weapons[0] becomes the primary and weapons[1] the secondary, so the array needs at least
        // two entries; both are flagged random so DeductWeapon skips them.
        weapon_zhu = ItemResDataMgr.getMe().GetWeapon(weapons[0].ToString());
        isweeks_zhu = true;
        string colorStr = ItemResDataMgr.getMe().GetWeaponIcon(weapon_zhu);
        // The bool sent with each weapon is true for the primary slot and false for the secondary,
        // matching Setweapon.
        M4v4ClientMsgSetInitialWeapon.getMe().Send(Account.getMe().getPlayId(), weapon_zhu, true);
        zhuwuqi.transform.Find("weapon1").GetComponent<Image>().sprite = Resources.Load<Sprite>(colorStr);

        weapon_fu = ItemResDataMgr.getMe().GetWeapon(weapons[1].ToString());
        isweeks_fu = true;
        string colorStr1 = ItemResDataMgr.getMe().GetWeaponIcon(weapon_fu);
        M4v4ClientMsgSetInitialWeapon.getMe().Send(Account.getMe().getPlayId(), weapon_fu,false);
        fuwuqi.transform.Find("weapon1").GetComponent<Image>().sprite = Resources.Load<Sprite>(colorStr1);
    }
    /// <summary>
    /// 设置武器
    /// </summary>
    /// <param name="_type">0为主武器 1为副武器</param>
    /// <param name="_weaponType"></param>
    public void Setweapon(int _type, E_WeaponType _weaponType, bool _isweeks)
    {
        // The icon path is looked up by the weapon enum's numeric value under the "weapon"
        // category.
        string id = ((int)_weaponType).ToString();
       string path = ItemResDataMgr.getMe().GetitemimgPath("weapon", id);
        // _type 0 sets the primary; any other value, not just 1, sets the secondary.
        if (_type == 0)
        {
            weapon_zhu = _weaponType;
            isweeks_zhu = _isweeks;
           M4v4ClientMsgSetInitialWeapon.getMe().Send(Account.getMe().getPlayId(),_weaponType, true);
           zhuwuqi.transform.Find("weapon1").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        }
        else
        {
            weapon_fu = _weaponType;
            isweeks_fu = _isweeks;
             M4v4ClientMsgSetInitialWeapon.getMe().Send(Account.getMe().getPlayId(), _weaponType,false);
             fuwuqi.transform.Find("weapon1").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
        }
    }
    /// <summary>
    /// Hooks up all controls, then sends the initial requests; the last one passes p4v4ClientMgr's
    /// room id as a string.
    /// </summary>
    void Start()
    {
        SendChatBtn.onClick.AddListener(Send);
        openchat.onClick.AddListener(OnopenchatBtn);
        closechat.onClick.AddListener(OnclosechatBtn);
        zhuwuqi.onClick.AddListener(onzhuClick);
        fuwuqi.onClick.AddListener(onfuClick);
        startgame.onClick.AddListener(onStartGameClick);
        close.onClick.AddListener(onCloseClick);
        roomName.onEndEdit.AddListener(onroomNamechange);
        mima.onEndEdit.AddListener(onmimachange);
        msg_readItems.getMe().send();
        LimitWeapon.getMe().send();
        msg_duihuanweapon.getMe().send();
        _4v4P_zipeiInfo.getMe().send(Singleton<p4v4ClientMgr>.getMe().roomid.ToString());
    }
    /// <summary>
    /// Name and password always go out together, so editing one resends the other field's current
    /// text unchanged.
    /// </summary>
    void onroomNamechange(string str)
    {
        _4v4ChangeSecret.getMe().send(str, mima.text);
    }
    void onmimachange(string str)
    {
        _4v4ChangeSecret.getMe().send(roomName.text, str);
    }
    void Send()
    {
        // Empty input sends nothing; the field is cleared only after a send.
        if (string.IsNullOrEmpty(input.text))
            return;
        _4v4RoomChat.getMe().send(Account.getMe().getPlayerName(), input.text);
        input.text = string.Empty;
    }
    void OnopenchatBtn()
    {
        // The chat panel is hidden through its CanvasGroup rather than deactivated: zero alpha
        // plus blocksRaycasts off stops it catching clicks, and the open button shows only while
        // chat is closed.
        group.alpha = 1;
        group.blocksRaycasts = true;
        openchat.gameObject.SetActive(false);
    }
    void OnclosechatBtn()
    {
        group.alpha = 0;
        group.blocksRaycasts = false;
        openchat.gameObject.SetActive(true);
    }
	/// <summary>
	/// 添加聊天数据
	/// </summary>
	/// <param name="str"></param>
	public void AddChat(string name,string content)
	{
		pipeichat.AddChatPrefab (name,content);
	}

    void onzhuClick()
    {
        // Weapon choice is blocked unless m_Canweaponuishow is set; slot 0 opens the picker on the
        // current primary with the primary list, and onfuClick does the same with slot 1.
        if (!m_Canweaponuishow)
            return;
        ui_weapon.ShowOrHide(true);
        ui_weapon.getMe().SetCurWeapon(weapon_zhu);
        ui_weapon.getMe().setWeapon(0, ItemResDataMgr.getMe().Getzhuwuqi());
    }
    void onfuClick()
    {
        if (!m_Canweaponuishow)
            return;
        ui_weapon.ShowOrHide(true);
        ui_weapon.getMe().SetCurWeapon(weapon_fu);
        ui_weapon.getMe().setWeapon(1, ItemResDataMgr.getMe().Getfuwuqi());
    }
    void onCloseClick()
    {
        ShowOrHide(false);
    }
    public void onExitroom()
    {   
        
        // Leaving runs in this order: set m_uistop, send the exit to the game server, call
        // loop_SendMsg, tell the master server via _4v4OutWaiting, close the friend list if open,
        // then start the delayed shutdown.
        Singleton<p4v4ClientMgr>.getMe().m_uistop = true;
        M4v4ClientMsgPlayerExitPipei.getMe().SendExitRoomToServer(Account.getMe().getPlayId());
        p4v4ClientMsgMgr.getMe().loop_SendMsg();
        _4v4OutWaiting.getMe().send();
        if (ui_4_4FriendLists.getMe())
            ui_4_4FriendLists.ShowOrHide(false);
        StartCoroutine(eixtroom());
    }
    IEnumerator eixtroom()
    {
        // Shutdown and the scene change back to Home wait 0.5 seconds after the exit messages were
        // issued.
        yield return new WaitForSeconds(0.5f);
        Singleton<p4v4ClientMgr>.getMe().shutdown(true);
        Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, null);
    }

	/// <summary>
	/// 根据当前状态获取队伍
	/// </summary>
	/// <returns></returns>
	public ETeam Getteam()
	{
		// Seats 0 to 3 are 蓝队 and 4 and up are 红队; seat 3 gives 蓝队, seat 4 gives 红队.
		if( GetPos() < 4 )
        {
            return ETeam.蓝队;
        } 
        else
        {
            return ETeam.红队;
        }
	}

    /// <summary>
    /// 获取当前位置
    /// </summary>
    /// <returns></returns>
    private int GetPos()
    {
        // Scans every player and keeps the last match for the local id; with no match it returns
        // 0, which counts as a blue seat.
        int index = 0;
        for (int i = 0; i < ui_4v4pipeiMgr.m_roominfo.play.Length; i++)
        {
            if (Account.getMe().getPlayIdStr() == ui_4v4pipeiMgr.m_roominfo.play[i].playid)
            {
                index = ui_4v4pipeiMgr.m_roominfo.play[i].pos;
            }
        }
        return index;
    }

    void SendTeam()
    {
        ETeam _curTeam = Getteam();
        M4v4ClientMsgSetTeam.getMe().Send(Account.getMe().getPlayId(), _curTeam);
    }

    /// <summary>
    /// 扣除武器
    /// </summary>
    public void DeductWeapon()
    {
        // Only weapons not flagged as random are removed, one of each; the flags come from the
        // latest SetWeeksweapon or Setweapon call.
        if (!isweeks_zhu)
            msg_removeItem.getMe().send("weapon", (int)weapon_zhu, 1);
        if (!isweeks_fu)
            msg_removeItem.getMe().send("weapon", (int)weapon_fu, 1);
    }
    #region 成员
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    /// <summary>
    /// 开始游戏
    /// </summary>
    public Button startgame;
    /// <summary>
    /// 所有者
    /// </summary>
    private int m_ower;
    /// <summary>
    /// 竞技玩家
    /// </summary>
    public pipei_4v4Player[] pipei_4v4Players;
    /// <summary>
    /// 房间文本
    /// </summary>
    public Text roomid;
    public InputField roomName;
    public InputField mima;
    /// <summary>
    /// 聊天窗口
    /// </summary>
    public CanvasGroup group;
    /// <summary>
    /// 打开窗口聊天控件
    /// </summary>
    public Button openchat;
    public Button closechat;
    /// <summary>
    /// 聊天滚动条组件
    /// </summary>
    public PipeiChatScroll pipeichat;
    /// <summary>
    /// 聊天输入框
    /// </summary>
    public InputField input;
    /// <summary>
    /// 发送聊天按钮
    /// </summary>
    public Button SendChatBtn;
    /// <summary>
    /// 切换主武器按钮
    /// </summary>
    public Button zhuwuqi;
    /// <summary>
    /// 副主武器按钮
    /// </summary>
    public Button fuwuqi;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button close;
    /// <summary>
    /// 主武器
    /// </summary>
    private E_WeaponType weapon_zhu;
    /// <summary>
    /// 副武器
    /// </summary>
    private E_WeaponType weapon_fu;
    /// <summary>
    /// 是否是随机武器
    /// </summary>
    private bool isweeks_zhu;
    /// <summary>
    /// Same flag for the secondary slot; true makes DeductWeapon leave that weapon alone.
    /// </summary>
    private bool isweeks_fu;
    #endregion
    /// <summary>
    /// 是否可以更换武器界面
    /// </summary>
    public bool m_Canweaponuishow;
}
