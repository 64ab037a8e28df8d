/*
 * Drives one seat slot in a 4v4 matching room. Set4v4_Player fills the slot from a _4v4PipeiMsg,
 * NoroomState turns it into an empty invite slot, and the Show/Hide methods switch the kick and
 * transfer buttons on or off. Every public entry calls initui first, which binds the child widgets
 * by path and hooks their click listeners, so the slot works even when it is used before Start.
 * Clicks either pass m_pos to ui_4v4Pipei, open the friend list, or offer a friend request for the
 * stored player.
 */
using UnityEngine;
using UnityEngine.UI;

public class pipei_4v4Player: MonoBehaviour
{
	private MasterServer._4v4PipeiMsg m_4v4PipeiMsg;

	private bool m_isOwer;

    private GameObject playerLevelBG;

    /// <summary>
    /// Seat index. Set4v4_Player treats seats 0 to 3 as one side and 4 and up as the other.
    /// </summary>
    public int m_pos;

    private Text playerName;
	private Text playerLevel;

    private Text ower_or_player;

    private Button closePlayer;

    private Button changePlayer;

    private Image prepare;

    private Image touxiang;

    private Button addtoroom;

    // Use this for initialization
    void Start ()
    {
        initui();
    }

    /// <summary>
    /// _owerPos is the owner's seat and _mypos is the local player's seat. Both are compared with
    /// m_pos to pick the tag text.
    /// </summary>
    public void Set4v4_Player(MasterServer._4v4PipeiMsg msg,int _owerPos,int _mypos)
    {
        initui();
        m_4v4PipeiMsg = msg;

        m_isOwer = m_pos == _owerPos;
        playerLevelBG.SetActive(true);
        touxiang.gameObject.SetActive(true);

        addtoroom.gameObject.SetActive(false);
        playerName.text = m_4v4PipeiMsg.name;
        playerLevel.text = m_4v4PipeiMsg.level.ToString();

        // A seat on the local player's side gets 队友 and a seat on the other side gets 对手. For
        // example, _mypos 2 with m_pos 5 gives 对手, while _mypos 6 with m_pos 5 gives 队友.
        if (_mypos < 4)
        {
            if (m_pos < 4)
            {
                ower_or_player.text = "<color=#5D97C3FF>队友</color>";
            }
            else if (m_pos >= 4)
                ower_or_player.text = "<color=#CA615FFF>对手</color>";

        }
        else if (_mypos >= 4)
        {
            if (m_pos < 4)
                ower_or_player.text = "<color=#5D97C3FF>对手</color>";
            else if (m_pos >= 4)
                ower_or_player.text = "<color=#CA615FFF>队友</color>";
        }

        // This runs after the side check, so the owner tag 房主 replaces the teammate or opponent
        // tag.
        if(m_isOwer)
            ower_or_player.text = "<color=#CE7018FF>房主</color>";

        // The touxiang value from the message is used as a key into IconDataMgr's map to get a
        // Resources path for the sprite.
        string _img = IconDataMgr.getMe()._map_yuan_fang[m_4v4PipeiMsg.touxiang];
        touxiang.sprite = Resources.Load<Sprite>(_img);
    }

    public void NoroomState()
    {
        initui();
        playerName.text = string.Empty;
        playerLevel.text = string.Empty;
        ower_or_player.text = string.Empty;
        closePlayer.gameObject.SetActive(false);
        playerLevelBG.SetActive(false);
        touxiang.gameObject.SetActive(false);
        addtoroom.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示房主踢人按钮
    /// </summary>
    public void ShowclosePlayerBtn()
    {
        closePlayer.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏房主踢人按钮
    /// </summary>
    public void HideclosePlayerBtn()
    {
        closePlayer.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示转移房主按钮
    /// </summary>
    public void ShowchangePlayerBtn()
    {
        changePlayer.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏转移房主按钮
    /// </summary>
    public void HidechangePlayerBtn()
    {
        changePlayer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each widget is bound only while its field is null. Repeated calls therefore skip the
    /// lookups, and each click listener is added once instead of stacking up.
    /// </summary>
    private void initui()
    {
        if(ower_or_player == null)
        {
            ower_or_player = transform.Find("Tag").GetComponent<Text>();
        }

        if(prepare == null)
        {
            prepare = transform.Find("prepare").GetComponent<Image>();
        }

        if(closePlayer == null)
        {
            closePlayer = transform.Find("close").GetComponent<Button>();
            closePlayer.onClick.AddListener(onclosePlayerClick);
        }

        if(playerName == null)
        {
            playerName = transform.Find("Name").GetComponent<Text>();
        }

        if(changePlayer == null)
        {
            changePlayer = transform.Find("change").GetComponent<Button>();
            changePlayer.onClick.AddListener(onchangePlayerclick);
        }

        if(playerLevel == null)
        {
            playerLevel = transform.Find("Level/Text").GetComponent<Text>();
        }

        if(touxiang == null)
        {
            touxiang = transform.Find("touxiang").GetComponent<Image>();
            touxiang.GetComponent<Button>().onClick.AddListener(ontouxiangClick);
        }

        if(playerLevelBG == null)
        {
            playerLevelBG = transform.Find("Level").gameObject;
        }

        if(addtoroom == null)
        {
            addtoroom = transform.Find("invent").GetComponent<Button>();
            addtoroom.onClick.AddListener(oninventfriendClick); 
        }
    }

    private void oninventfriendClick()
    {
        ui_4_4FriendLists.ShowOrHide(true);
        MasterServer.updateFriendList.getMe().send();
    }

    private void onclosePlayerClick()
    {
        ui_4v4Pipei.getMe().onclosePlayer(m_pos);
    }

    private void onchangePlayerclick()
    {
        ui_4v4Pipei.getMe().onchangePlayer(m_pos);
    }

    /// <summary>
    /// Clicking the local player's own touxiang does nothing. For anyone else a confirm box
    /// appears, and addfriend runs only on OK.
    /// </summary>
    private void ontouxiangClick()
    {
        if (m_4v4PipeiMsg.playid == Account.getMe().getPlayIdStr())
            return;
        ui_messageBox2.ShowOrHide(true);
        ui_messageBox2.getMe().setString("是否添加对方为好友？");
        ui_messageBox2.getMe().setCallBackFunc_ok(addfriend);
    }

    private void addfriend()
    {
        MasterServer.addFriend.getMe().send(m_4v4PipeiMsg.playid);
    }
}
