/*
 * Runs the room screen's header and chat. Awake looks up child widgets by path, shows the room
 * number and wires the buttons. InitPlayerIcons fills the player icon slots from pClientRoomMgr's
 * player map and keeps m_playerIconDic mapping player ids to slots. The social panel toggles on
 * its button, and the chat field mirrors typed text into the chat bar, caps it at Maxcontent
 * characters and sends the filtered message when editing ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

class PC_roomUIMgr : MonoBehaviour
{
    public Text _text;
    Text roomId;
    playerIcon[] playerIcons;

    public Dictionary<int, playerIcon> m_playerIconDic = new Dictionary<int, playerIcon>();
    private Button settingBtn;
    private InputField typingBtn;
    public Button shejiaoBtn;
    public GameObject shejiaoBg;
    public GameObject xuanzhong;
    bool flag = false;

    /// <summary>
    /// Longest chat message kept; SetContentLength cuts the input to this many characters.
    /// </summary>
    private int Maxcontent = 21;
    public static bool IsPointOverShejiaoBG = true;

    //以下为新加字段对应上面
    public Text[] Levels;
    public Text[] Names;
    public Button friend;

    private void Awake()
    {
        roomId = transform.Find("roomId").GetComponent<Text>();
        typingBtn = transform.Find("shejiao/shejiaoBG/PCtypingBtn").GetComponent<InputField>();     
        settingBtn = transform.Find("setting").GetComponent<Button>();

        playerIcons = GetComponentsInChildren<playerIcon>();
        // The host reads the room id from CommonConstants, while a client reads it from
        // pClientRoomMgr.
        if (CommonConstants.isServer)
        {
            roomId.text = LanguageManager.getMe().GetLanguage("房间号:", CommonConstants.LanguageType()) + CommonConstants.m_roomId;
        }
        else
        {
            roomId.text = LanguageManager.getMe().GetLanguage("房间号:", CommonConstants.LanguageType()) + Singleton<pClientRoomMgr>.Instance.m_roomId;
        }
        settingBtn.onClick.AddListener(OnsettingBtnClick);
        typingBtn.onValueChanged.AddListener(OntypingBtnClick);
        typingBtn.onEndEdit.AddListener(OntypingBtnEndClick);
        shejiaoBtn.onClick.AddListener(OnShejiaoBtnClick);
        friend.onClick.AddListener(Friend);
    }

    /// <summary>
    /// Hides the panel and resets the toggle so the next social-button click opens it again.
    /// </summary>
    public void closeBG()
    {
        shejiaoBg.SetActive(false);
        flag = false;
    }

    public void Friend()
    {
        UI_FightFriend.ShowOrHide(true);
        MasterServer.updateFriendList.getMe().send();
    }

    public void InitPlayerIcons()
    {
        // Each call starts from a clean state: the map and every slot are reset before refilling.
        m_playerIconDic.Clear();
        for (int i = 0; i < playerIcons.Length; i++)
        {
            playerIcons[i].DisableIcon();
        }

        Debug.Log("m_roomplayerMapcount:" + Singleton<pClientRoomMgr>.Instance.m_roomplayerMap.Count);

        // index is the next free slot and advances only after a player is placed, so slots fill in
        // order without gaps; Levels and Names are indexed with it and must be at least as long as
        // playerIcons.
        int index = 0;
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
            player pTempPlayerData = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);

            // With more players than slots, the rest are dropped and the crown and frame refresh
            // after the loop is skipped.
            if (index >= playerIcons.Length)
            {
                return;
            }

            if (playerIcons[index] == null)
            {
                continue;
            }

            {
                if (!pTempPlayerData)
                {
                    continue;
                }
                playerIcons[index].m_playerid = pTempPlayerData.m_playid;

                //新加的属性赋值
                Levels[index].text = pTempPlayerData.m_level.ToString();
                Names[index].text = pTempPlayerData.m_name.ToString();
                playerIcons[index].InitIcon();

                AddPlayerIcon(pTempPlayerData.m_playid, playerIcons[index]);
                index++;
            }
        }

        //隐藏所有皇冠
        HideShowHuangguan();
        //只有有玩家的位置才显示头像框
        ShowHideIconFrame();
    }

    void ShowHideIconFrame()
    {
        for (int i = 0; i < playerIcons.Length; i++)
        {
            // A slot counts as empty when its m_playerid is 0.
            if (playerIcons[i].m_playerid == 0)
            {
                playerIcons[i].gameObject.SetActive(false);
            }
            else
            {
                playerIcons[i].gameObject.SetActive(true);
            }
        }
    }

    public void AddPlayerIcon(int playerid, playerIcon playerIcon)
    {
        // Registers the slot under the player id, where GetPlayIconByPlayerid and DeletePlayerIcon
        // look it up.
        m_playerIconDic.AddOrReplace(playerid, playerIcon);
    }

    public void DeletePlayerIcon(int playerid)
    {
        if (m_playerIconDic.ContainsKey(playerid))
        {
            m_playerIconDic.Remove(playerid);
        }
    }

    public playerIcon GetPlayIconByPlayerid(int playerid)
    {
        playerIcon icon;
        // Returns null when the id has no icon, because TryGetValue leaves the out value at its
        // default.
        m_playerIconDic.TryGetValue(playerid, out icon);
        return icon;
    }

    /// <summary>
    /// playerid is handed to every slot, and the default -1 is what InitPlayerIcons passes. The
    /// loop stops at the first missing slot, leaving later ones untouched.
    /// </summary>
    public void HideShowHuangguan(int playerid = -1)
    {
        for (int i = 0; i < playerIcons.Length; i++)
        {
            if(!playerIcons[i])
            {
                return;
            }
            playerIcons[i].ShowHideHuangguang(playerid);
        }
    }

    void OnShejiaoBtnClick()
    {
        // flag remembers whether the panel is open; the panel and its highlight change together.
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
        ui_Setting.ShowOrHide(true);
    }

    /// <summary>
    /// Runs on every change to the field. While InputBtn.m_Canshowbar is set, the chat bar is shown
    /// and its first Text is cached in _text.
    /// </summary>
    void OntypingBtnClick(string s)
    {
        if (InputBtn.m_Canshowbar)
        {
            ui_chatBar.ShowOrHide(true);
            _text = ui_chatBar.getMe().GetComponentInChildren<Text>();
        }

        if (_text != null)
        {
            // Trims first so the mirrored text never exceeds Maxcontent.
            SetContentLength();
            _text.text = typingBtn.text;
        }
    }

    void OntypingBtnEndClick(string s)
    {
        // s already holds the typed text, so the field can be cleared before sending.
        typingBtn.text = string.Empty;
        if (!string.IsNullOrEmpty(s))
        {
            // Only non-empty input is filtered through pingbiziMgr and sent.
            string MyMsgChatdata = pingbiziMgr.ShieldKeyWords(s);
            pClienntMsgChat.getMe().SendStrToServer(MyMsgChatdata);
        }
        if (_text != null)
            _text.text = string.Empty;

        ui_chatBar.ShowOrHide(false);
        // Reset so the chat bar reopens only after m_Canshowbar is set again.
        InputBtn.m_Canshowbar = false;
    }

    private void SetContentLength()
    {
        // E.g. 25 characters become the first 21; shorter text is left alone.
        if (typingBtn.text.Length >= Maxcontent)
        {
            typingBtn.text = typingBtn.text.Substring(0, Maxcontent);
        }
    }
}
