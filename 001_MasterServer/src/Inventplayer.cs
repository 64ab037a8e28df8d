/*
 * Fills one invited-player row: the id and level go into their texts, and the status text shows a
 * green online label or a red offline label depending on isOnline.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventplayer : MonoBehaviour
{
    public Text m_playerName;
    public Text m_level;
    public Text m_IsOnline;

    public void SetInfo(string id, string level, bool isOnline)
    {
        m_playerName.text = id;
        m_level.text = level;
        if (isOnline)
        {
            m_IsOnline.text = "在线";
            m_IsOnline.color = Color.green;
        }
        else
        {
            m_IsOnline.text = "离线";
            m_IsOnline.color = Color.red;
        }
    }
}
