/*
 * A row in the friend list. SetFriendGrid stores the data and writes the name, level and status
 * using rich-text colour tags, chosen by state (1 online, 0 offline) and identity (1 friend, 0
 * blacklisted). A click tells UI_Friend to highlight this row and open the action popup with its
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendGrid : MonoBehaviour {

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

        // Plain name and level are written first, so combinations outside the four branches still
        // show unstyled text, while m_PlayState keeps whatever it held before.
        m_PlayerName.text = data.Name;
        m_PlayerLevel.text = LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level;
        //如果好友在线
        if(data.state == 1 && data.identity == 1)
        {
            // The online status depends on fightstate: 1 gives the localized "在线" key, 0 gives
            // "游戏中", and any other value leaves the old status.
            if (data.fightstate == 1)
            {
                m_PlayState.text = "<color=#6ac438>" + LanguageManager.getMe().GetLanguage("在线", CommonConstants.LanguageType()) + "</color>";
            }
            else if (data.fightstate == 0)
            {
                m_PlayState.text = "<color=#6ac438>" + LanguageManager.getMe().GetLanguage("游戏中", CommonConstants.LanguageType()) + "</color>";
            }

            // Online friend: white name and grey level; for example, level 12 becomes the
            // localized level label followed by 12, wrapped in #a0a0a0.
            m_PlayerName.text = "<color=#ffffff>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=#a0a0a0>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
        }
        //如果好友在离线
        else if (data.state == 0 && data.identity == 1)
        {
            m_PlayerName.text = "<color=#a0a0a0>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=#a0a0a0>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
            m_PlayState.text = "<color=#ae0000>" + LanguageManager.getMe().GetLanguage("离线", CommonConstants.LanguageType()) + "</color>";
            
        }
        //如果黑名单在线
        else if(data.state == 1 && data.identity == 0)
        {
            if (data.fightstate == 1)
            {
                m_PlayState.text = "<color=#6ac438>" + LanguageManager.getMe().GetLanguage("在线", CommonConstants.LanguageType()) + "</color>";
            }
            else if (data.fightstate == 0)
            {
                m_PlayState.text = "<color=#6ac438>" + LanguageManager.getMe().GetLanguage("游戏中", CommonConstants.LanguageType()) + "</color>";
            }

            // Blacklisted rows always use red name and level whether online or not; only the
            // status text tells them apart.
            m_PlayerName.text = "<color=#ae0000>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=#ae0000>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
        }
        //如果黑名单在离线
        else if (data.identity == 0 && data.state == 0)
        {
            m_PlayerName.text = "<color=#ae0000>" + data.Name + "</color>";
            m_PlayerLevel.text = "<color=#ae0000>" + LanguageManager.getMe().GetLanguage("等级", CommonConstants.LanguageType()) + data.level + "</color>";
            m_PlayState.text = "<color=#ae0000>" + LanguageManager.getMe().GetLanguage("离线", CommonConstants.LanguageType()) + "</color>";
        }
    }

    void onClick()
    {
        // The highlight is moved to this row before the popup opens with its data.
        UI_Friend.getMe().UpdateSelectUI(this);
        UI_Friend.getMe().ShowOrHideBG2(true, m_FriendDate);
    }
}
