/*
 * Popup panel for one selected friend, with two buttons and a row of highlight objects. SetFriend
 * must run before the first button is clicked, because that handler reads friendData. Opening the
 * panel clears every highlight. Either button lights its own highlight and hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG2_4v4 : MonoBehaviour
{

    FriendData friendData;
    public Button _yaoqing;
    public Button _exit;
    public GameObject[] selects;
    public void SetFriend(FriendData data)
    {
        friendData = data;
    }

    private void Start()
    {
        _yaoqing.onClick.AddListener(yaoqing);
        _exit.onClick.AddListener(exit);
    }

    private void OnEnable()
    {
        setselect(-1);
    }

    /// <summary>
    /// The panel is hidden before the friend is checked. A friend with fightstate 0 only gets a tip
    /// and no message box; otherwise confirming the box sends friendData.id.
    /// </summary>
    private void yaoqing()
    {
        setselect(0);

        gameObject.SetActive(false);

        if (friendData.fightstate == 0)
        {
            Singleton<UIManager>.getMe().GetProptip().GetComponent<ui_proptip>().settring("玩家正在游戏中");
            return;
        }

        ui_messageBox1.ShowOrHide(true);

        ui_messageBox1.getMe().setString("是否邀请" + friendData.Name + "加入房间");
        ui_messageBox1.getMe().setCallBackFunc(invent);
    }

    private void invent()
    {
        MasterServer._4v4joinFriend.getMe().send(friendData.id);
    }

    private void exit()
    {
        setselect(1);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Index -1 turns every entry off. Any other index lights only that entry, e.g. 1 turns on
    /// selects[1] and clears the rest; an index past the end clears all.
    /// </summary>
    private void setselect(int index)
    {
        for (int i = 0; i < selects.Length; i++)
        {
            if (index == -1)
            {
                selects[i].SetActive(false);
            }
            else
            {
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

}
