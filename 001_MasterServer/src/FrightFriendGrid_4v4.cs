using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One row in a friend list. SetFriendGrid fills the name, level and status text from FriendData. A
/// click tells ui_4_4FriendLists to mark this row as selected and to open the friend panel with the
/// stored data.
/// </summary>
public class FrightFriendGrid_4v4 : MonoBehaviour
{
    public FriendData m_FriendDate;
    public CanvasGroup _CanvasGroup;
    public Text m_PlayerName;
    public Text m_PlayerLevel;
    public Text m_PlayState;
    public GameObject select;
    Button btn;

    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(onClick);
    }


    public void SetFriendGrid(FriendData data)
    {
        m_FriendDate = data;
        m_PlayerName.text = data.Name;
        m_PlayerLevel.text = "等级" + data.level;
        // State 1 shows fightstate 1 or 0 in green, and state 0 greys name and level. Identity 0
        // then overwrites both in red, even when the friend is offline. Other fightstate values
        // leave m_PlayState holding its previous text.
        if (data.state == 1)
        {
            if(data.fightstate==1)
                m_PlayState.text = "<color=green>在线</color>";
            else if (data.fightstate == 0)
                m_PlayState.text = "<color=green>游戏中</color>";
        }else if (data.state == 0)
        {
            m_PlayerName.text = "<color=grey>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=grey>等级" + data.level + "</color>";
            m_PlayState.text = "<color=red>离线</color>";
        }
        if(data.identity==0)
        {
            m_PlayerName.text = "<color=red>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=red>等级" + data.level + "</color>";
        }
    }

    private void onClick()
    {
        ui_4_4FriendLists.getMe().UpdateSelectUI(this);
        ui_4_4FriendLists.getMe().ShowOrHideBG2(true,m_FriendDate);
    }

}
