/*
 * A button that sends its emoji id through the emoji message sender when clicked. It then hides
 * its grandparent object when a one-shot 0.2 second timer fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojiShowBtn : MonoBehaviour
{
    /// <summary>
    /// Also read by EmojiUI, which pairs this id with m_EmojiObj in its lookup table.
    /// </summary>
    public int m_EmojiID;
    public EmojiObj m_EmojiObj;
    Button m_btn;
    void Start()
    {
        m_btn = GetComponent<Button>();
        m_btn.onClick.AddListener(Onclick);
    }

    void Onclick()
    {
        pClienntMsgSendEmoji.getMe().SendEmoji(m_EmojiID);

        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() => {
            transform.parent.parent.gameObject.SetActive(false);
        }), 0.2f, 1);
    }
}
