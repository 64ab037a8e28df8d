/*
 * A row in the fight friend list, built like FriendGrid but with named colours. The state decides
 * the status text, and a blacklist check afterwards overrides the name and level colours. A click
 * sends the row to UI_FightFriend to highlight it and open its popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrightFriendGrid : MonoBehaviour {

    public FriendData m_FriendDate;
    public CanvasGroup _CanvasGroup;

    public Text m_PlayerName;
    public Text m_PlayerLevel;
    public Text m_PlayState;

    public GameObject select;

    Button btn;

    // Use this for initialization
    void Start () {
        btn = GetComponent<Button>();

        btn.onClick.AddListener(onClick);
	}
	
    //设置信息
    public void SetFriendGrid(FriendData data)
    {
        m_FriendDate = data;

        m_PlayerName.text = data.Name;
        m_PlayerLevel.text =  LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType())+ data.level;
        //如果好友在线
        if(data.state == 1)
        {
            // Online rows keep the uncoloured name and level set above; only the status turns
            // green, with fightstate choosing between the online and in-game labels.
            if (data.fightstate == 1)
            {
                m_PlayState.text = "<color=green>" + LanguageManager.getMe().GetLanguage("在线", CommonConstants.LanguageType()) + "</color>";
            }
            else if (data.fightstate == 0)
            {
                m_PlayState.text = "<color=green>" + LanguageManager.getMe().GetLanguage("游戏中", CommonConstants.LanguageType()) + "</color>";
            }
        }
        //如果好友在离线
        else if (data.state == 0)
        {
            // Offline rows grey the name and level and show the offline status in red.
            m_PlayerName.text = "<color=grey>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=grey>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
            m_PlayState.text = "<color=red>" + LanguageManager.getMe().GetLanguage("离线", CommonConstants.LanguageType()) + "</color>";
        }
        //是否为黑名单
        if (data.identity == 0)
        {
            m_PlayerName.text = "<color=red>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=red>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
        }
    }

    void onClick()
    {
        // The highlight is updated before the popup opens with this row's data.
        UI_FightFriend.getMe().UpdateSelectUI(this);
        UI_FightFriend.getMe().ShowOrHideBG2(true, m_FriendDate);
    }

    void yes()
    {
    }
}
