/*
 * An action popup for a friend-list entry. SetFriend must be called before any button is used,
 * because every handler reads friendData. Identity 1 shows the first three btns, the background
 * Image and the add-to-blacklist label; identity 0 hides them and shows img. Each handler
 * highlights its entry in selects. Chat opens ui_chat, follow sends a request at once, and delete
 * and blacklist go through a ui_messageBox1 confirmation whose callback sends the server requests.
 * OnEnable clears the highlights every time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG2 : MonoBehaviour {

    private FriendData friendData;

    public Button _duihua;
    public Button _genjin;
    public Button _delete;
    public Button _heimingdan;
    public Button _exit;
    public Text heimingdan_text;
    public GameObject[] selects;
    public GameObject[] btns;
    public GameObject img;

    public void SetFriend(FriendData data)
    {
        friendData = data;
        // Identity values other than 1 or 0 leave the label, buttons and background as the
        // previous SetFriend call left them.
        if (data.identity == 1)
        {
            heimingdan_text.text = "加入黑名单";
            btns[0].SetActive(true);
            btns[1].SetActive(true);
            btns[2].SetActive(true);
            GetComponent<Image>().enabled = true;
            img.SetActive(false);
        }
        else if (data.identity == 0)
        {
            heimingdan_text.text = "移除黑名单";
            btns[0].SetActive(false);
            btns[1].SetActive(false);
            btns[2].SetActive(false);
            GetComponent<Image>().enabled = false;
            img.SetActive(true);
        }
    }
    // Use this for initialization
    void Start () {
        _duihua.onClick.AddListener(duihua);
        _genjin.onClick.AddListener(genjin);
        _delete.onClick.AddListener(delete);
        _heimingdan.onClick.AddListener(heimingdan);
        _exit.onClick.AddListener(exit);
	}

    void OnEnable()
    {
        // Index -1 clears every marker, so reopening never shows the last pressed button.
        setselect(-1);
    }
    //对话
    void duihua()
    {
        setselect(0);
        // The popup hides itself before chat opens; getMe is called right after ShowOrHide(true)
        // and returns null if the chat context is not registered by then.
        gameObject.SetActive(false);
        ui_chat.ShowOrHide(true);
        ui_chat.getMe().SetFriendData(friendData.id,friendData.Name);
    }

    //跟进
    void genjin()
    {
        setselect(1);
        // Follow sends immediately with no confirmation, and unlike the other actions it leaves
        // the popup open.
        MasterServer.followFriend.getMe().send(friendData.id);
    }



    //删除
    void delete()
    {
        setselect(2);
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString(LanguageManager.getMe().GetLanguage("是否删除", CommonConstants.LanguageType()) + friendData.Name);
        // The message box is handed the id now and passes it back to deletecallback on confirm.
        ui_messageBox1.getMe().setDeleteFriendCallBack(deletecallback, friendData.id);
        gameObject.SetActive(false);
    }
    void deletecallback(string id)
    {
        MasterServer.deleteFriend.getMe().send(id);
    }
    //黑名单
    void heimingdan()
    {
        setselect(3);
        // The prompt is built for four languages only; any other language leaves _msg empty.
        if (friendData.identity == 1)
        {
            ui_messageBox1.ShowOrHide(true);
            string _msg = string.Empty;
            if(CommonConstants.LanguageType() == E_LanguageType.简体中文)
            {
                _msg = "是否将" + friendData.Name + "拉入黑名单";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.English)
            {
                _msg = "Whether to put " + friendData.Name + " on the blacklist";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.わご)
            {
                _msg = friendData.Name + "をブラックリストに載せたのか";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.한글)
            {
                _msg = friendData.Name + "을 블랙리스트에 올릴 것인가";
            }
            ui_messageBox1.getMe().setString(_msg);
            // Addheimingdancallback parses the level with int.Parse on confirm, so a non-numeric
            // level throws FormatException then.
            ui_messageBox1.getMe().setAddToBlackCallBack(Addheimingdancallback,friendData.id,friendData.level,friendData.Name);
        }
        else if (friendData.identity == 0)
        {
            ui_messageBox1.ShowOrHide(true);
            string _msg = string.Empty;
            if (CommonConstants.LanguageType() == E_LanguageType.简体中文)
            {
                _msg = "是否将" + friendData.Name + "移除黑名单";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.English)
            {
                _msg = "Whether to remove " + friendData.Name + " from the blacklist";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.わご)
            {
                _msg = friendData.Name + "のブラックリストを外すか";
            }
            else if (CommonConstants.LanguageType() == E_LanguageType.한글)
            {
                _msg = friendData.Name + "블랙리스트를 삭제하다";
            }
            ui_messageBox1.getMe().setString(_msg);
            ui_messageBox1.getMe().setRomoveBlackCallBack(Removeheimingdancallback, friendData.id);
        }
        gameObject.SetActive(false);
    }

    //黑名单
    void Addheimingdancallback(string id, string level, string name)
    {
        // Blacklisting sends the friend deletion first, then the blacklist add with the id, the
        // parsed level and the name.
        MasterServer.deleteFriend.getMe().send(id);
        MasterServer.addBlackList.getMe().send(id, int.Parse(level), name);
    }

    void Removeheimingdancallback(string id)
    {
        MasterServer.removeBlackList.getMe().send(id); ;
    }


    void exit()
    {
        setselect(4);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// -1 turns all markers off; any other index turns on only that marker, and an index outside
    /// the array leaves all of them off.
    /// </summary>
    void setselect(int index)
    {
        for (int i = 0; i < selects.Length; i++)
        {
            if(index == -1)
            {
                selects[i].SetActive(false);
                continue;
            }
            if (index == i)
            {
                selects[i].SetActive(true);
            }
            else
            {
                selects[i].SetActive(false);
            }
            
        }
    }
}
