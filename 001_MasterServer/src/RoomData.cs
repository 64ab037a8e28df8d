/*
 * Fills one slot of the room list. Start finds the child widgets by path and hides the room group.
 * UpdateRoomDate shows the room's name, id, player count, icon and a signal sprite picked from its
 * ping, and ClearRoomDate brings back the empty-slot text. A click reads the room id back from its
 * label and asks LoginServerMgr to join that room.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RoomData : MonoBehaviour {

    [HideInInspector]
    public Text m_NoneRoomText;
    [HideInInspector]
    public Text roomName;
    [HideInInspector]
    public Text roomId;
    [HideInInspector]
    public Text playNum;
    [HideInInspector]
    public Image roomicon;
    [HideInInspector]
    public Image ping;
    Button RoomBtn;
    void Start()
    {
        m_NoneRoomText = transform.Find("noneRoomText").GetComponent<Text>();
        roomName = transform.Find("HasRoom/fangjianming").GetComponent<Text>();
        roomId = transform.Find("HasRoom/fangjianhao").GetComponent<Text>();
        playNum = transform.Find("HasRoom/renshu").GetComponent<Text>();
        roomicon = transform.Find("HasRoom/touxiang/Image").GetComponent<Image>();
        ping = transform.Find("HasRoom/net").GetComponent<Image>();
        RoomBtn = transform.Find("HasRoom/RoomBtn").GetComponent<Button>();
        RoomBtn.onClick.AddListener(RoomBtn_Onclick);
        // Hides the HasRoom group, the parent of roomName, so a fresh slot shows only the
        // empty-slot text until data arrives.
        roomName.transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        // Checked every frame, this covers both an icon that was never set and a Resources.Load in
        // UpdateRoomDate that found nothing and returned null.
        if (roomicon.sprite == null)
        {
            roomicon.sprite = Resources.Load<Sprite>("ui_new/ui_new/rooms/frame_mini_2");
        }
    }


    public void UpdateRoomDate(string _roomName,string _roomId,string _playNum,string maxplaynum,string _roomicon,long _ping)
    {
        roomName.transform.parent.gameObject.SetActive(true);
        m_NoneRoomText.gameObject.SetActive(false);
        roomName.text = "房间名:" + _roomName;
        roomId.text = "房间号:" + _roomId;

        // On a server the label shows CommonConstants.m_roomId in place of the id passed in, and
        // the click handler later joins whatever id this label holds.
        if (CommonConstants.isServer)
        {
            roomId.text = "房间号:" + CommonConstants.m_roomId;
        }

        playNum.text = "玩家数:" + _playNum + "/"  + maxplaynum;
        roomicon.sprite = Resources.Load<Sprite>(_roomicon);
        // Four bands: 0–59 gets wifi_3, 60–99 gets wifi_2 and 100–199 gets wifi_1. Everything else
        // gets the weakest sprite, including negative values and the 1000 default of a room not
        // yet pinged.
        if(_ping >= 0 && _ping < 60)
        {
            ping.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_3");
        }else if (_ping >= 60 && _ping < 100)
        {
            ping.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_2");
        }
        else if (_ping >= 100 && _ping < 200)
        {
            ping.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi_1");
        }
        else//200以上
        {
            ping.sprite = Resources.Load<Sprite>("ui_new/ui_new/battle/wifi");
        }
        
    }


    public void ClearRoomDate()
    {
        roomName.transform.parent.gameObject.SetActive(false);
        m_NoneRoomText.gameObject.SetActive(true);
    }

    void RoomBtn_Onclick()
    {
        
        Singleton<UIManager>.Instance.HideTopUI();
        string id = roomId.text;
        // The id is recovered from the label text: a label ending ':1234' splits into two parts
        // and idArray[1] is '1234'. An empty id leaves one part and the click stops there, after
        // the top UI has already been hidden.
        string[] idArray = id.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
        if (idArray.Length < 2)
            return;

        ui_netConnecting.setString("搜索该房间中...");
        ui_roomlist.ShowOrHide(false);
        bool boo = LoginServerMgr.getMe().findConnectRoom(idArray[1], string.Empty);
        // A false result means no join was started, so the connecting overlay shown above is taken
        // down.
        if (!boo)
        {
            ui_netConnecting.ShowOrHide(false);
        }

    }

}
