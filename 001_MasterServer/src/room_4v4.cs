/*
 * Shows one entry in the 4v4 room list. SetRoom4v4 either blanks the entry for a null room or
 * fills in the name, id, player count, touxiang, lock marker and in-game marker. The enter button
 * asks the master server to join that room by id and then closes the list. Widgets are bound
 * lazily in initUI, which Awake, Start and each public method call first.
 */
using UnityEngine;
using UnityEngine.UI;

public class room_4v4: MonoBehaviour
{
    private MasterServer._4v4roomInfo m_RoomInfo;

    private Text _roomName;
    private Text _roomId;
    private Text _playNum;

    private Button btn;

    private Text _noroom;

    private Image _roomIcon;

    private GameObject _roomIconBG;

    private GameObject _enterroom;

    private GameObject _fangjianhao;

    private GameObject _wanjiarenshu;

    private GameObject _youxizhong;

    private GameObject _suoGo;

    // Use this for initialization
    void Awake()
    {
        initUI();
    }

    public void SetRoom4v4(MasterServer._4v4roomInfo _roomInfo_4v4)
    {
        initUI();
        if (_roomInfo_4v4 == null)
        {
            NoRoom();
            return;
        }
        HasRoom();
        m_RoomInfo = _roomInfo_4v4;
        _roomName.text = m_RoomInfo.name;
        _roomId.text = m_RoomInfo.id;
        // The count is shown against a fixed capacity of eight, so playerSize 5 gives "5/8".
        _playNum.text = m_RoomInfo.playerSize + "/8";
        _roomIcon.sprite = Resources.Load<Sprite>(m_RoomInfo.touxiang);
        // HasRoom has just switched the lock and in-game markers on, so these two lines must come
        // after it to set them from the room data. The lock shows when mima is not empty.
        _suoGo.SetActive(m_RoomInfo.mima != string.Empty);
        _youxizhong.SetActive(_roomInfo_4v4.isfight);
    }

    // Use this for initialization
    void Start()
    {
        initUI();
        // The listener is added here and not in initUI, so it is attached once per entry even
        // though initUI runs many times.
        btn.onClick.AddListener(EnterRoom);
    }

    /// <summary>
    /// Uses the last room passed to SetRoom4v4. NoRoom hides the enter button, so the button can
    /// only be reached on a filled entry.
    /// </summary>
    private void EnterRoom()
    {
        MasterServer._4v4EnterRoomById.getMe().send(m_RoomInfo.id);
        ui_4v4RoomList.ShowOrHide(false);
    }

    /// <summary>
    /// 绑定UI组件
    /// </summary>
    private void initUI()
    {
        if(_roomName == null)
        {
            _roomName = transform.Find("fangjianming").GetComponent<Text>();
        }

        if(_roomId == null)
        {
            _roomId = transform.Find("fangjianhao/fangjianhao").GetComponent<Text>();
        }

        if(_playNum == null)
        {
            _playNum = transform.Find("wanjiarenshu/PlayerNum").GetComponent<Text>();
        }
        if (_roomIcon == null)
            _roomIcon = transform.Find("touxiang/Image").GetComponent<Image>();
        if (btn == null)
            btn = transform.Find("enter").GetComponent<Button>();
        if(_noroom == null)
        {
            _noroom = transform.Find("noroom").GetComponent<Text>();
        }
        if(_roomIconBG == null)
        {
            _roomIconBG = transform.Find("touxiang").gameObject;
        }
        if(_fangjianhao == null)
        {
            _fangjianhao = transform.Find("fangjianhao").gameObject;
        }
        if(_wanjiarenshu == null)
        {
            _wanjiarenshu = transform.Find("wanjiarenshu").gameObject;
        }
        if(_enterroom == null)
        {
            _enterroom = transform.Find("enter").gameObject;
        }
        if(_suoGo == null)
        {
            _suoGo = transform.Find("suo").gameObject;
        }
        if(_youxizhong == null)
        {
            _youxizhong = transform.Find("youxizhong").gameObject;
        }
    }

    /// <summary>
    /// 没有房间
    /// </summary>
    public void NoRoom()
    {
        // Clears the texts and hides every room widget, leaving only the placeholder text in
        // _noroom.
        initUI();
        _roomName.text = string.Empty;
        _roomId.text = string.Empty;
        _playNum.text = string.Empty;

        _youxizhong.SetActive(false);
        _fangjianhao.SetActive(false);
        _wanjiarenshu.SetActive(false);
        _roomIconBG.SetActive(false);
        _enterroom.SetActive(false);
        _suoGo.SetActive(false);
        _noroom.text = "——暂无房间——";
    }

    /// <summary>
    /// 有房间
    /// </summary>
    private void HasRoom()
    {
        initUI();
        _fangjianhao.SetActive(true);
        _wanjiarenshu.SetActive(true);
        _roomIconBG.SetActive(true);
        _enterroom.SetActive(true);
        _suoGo.SetActive(true);
        _youxizhong.SetActive(true);
        _noroom.text = string.Empty;
    }
}
