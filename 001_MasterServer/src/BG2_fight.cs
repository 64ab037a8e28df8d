/*
 * An action popup for a row of the fight friend list, with chat, invite and close. SetFriend
 * stores the friend the handlers act on, and OnEnable clears the selects highlight. Invite checks
 * fightstate: 1 opens a localized confirmation whose callback sends InviteFriend with the friend's
 * id, and any other value shows a "player in game" tip instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG2_fight : MonoBehaviour
{
    private FriendData friendData;
    public Button _duihua;
    public Button _yaoqing;
    public Button _exit;

    public GameObject[] selects;

    public void SetFriend(FriendData data)
    {
        friendData = data;
    }
    // Use this for initialization
    void Start()
    {
        _duihua.onClick.AddListener(duihua);
        _yaoqing.onClick.AddListener(yaoqing);
        _exit.onClick.AddListener(exit);
    }

    void OnEnable()
    {
        setselect(-1);
    }
    //对话
    void duihua()
    {
        setselect(0);
        gameObject.SetActive(false);
        ui_chat.ShowOrHide(true);
        ui_chat.getMe().SetFriendData(friendData.id, friendData.Name);
    }

    //邀请
    void yaoqing()
    {
        setselect(1);
        gameObject.SetActive(false);
        // fightstate 1 is what the grid rows label as online and 0 as in game, so only players who
        // are not in a match get the prompt.
        if (friendData.fightstate == 1)
        {
            ui_messageBox1.ShowOrHide(true);
            string _msg = string.Empty;
            // Languages outside these four cases leave _msg empty.
            switch(CommonConstants.LanguageType())
            {
                case E_LanguageType.简体中文:
                    _msg = "是否邀请" + friendData.Name + "参与战斗";
                    break;
                case E_LanguageType.English:
                    _msg = "Whether to invite " + friendData.Name + " to fight";
                    break;
                case E_LanguageType.わご:
                    _msg = friendData.Name + " を戦闘に招待するか";
                    break;
                case E_LanguageType.한글:
                    _msg = friendData.Name + " 를 초청하여 전투에 참가시킬지 여부";
                    break;

            }
            ui_messageBox1.getMe().setString(_msg);
            ui_messageBox1.getMe().setCallBackFunc(invent);
        }
        else
        {
            Singleton<UIManager>.getMe().GetProptip().GetComponent<ui_proptip>().settring("玩家正在游戏中");
        }
       
    }
    void invent()
    {
        // friendData is read at confirm time, so a SetFriend call between the prompt and the
        // confirm changes who is invited.
        MasterServer.InviteFriend.getMe().send(friendData.id);
    }
    void exit()
    {
        setselect(2);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Same marker rule as BG2: -1 clears all, any other index lights only that entry.
    /// </summary>
    void setselect(int index)
    {
        for (int i = 0; i < selects.Length; i++)
        {
            if (index == -1)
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
