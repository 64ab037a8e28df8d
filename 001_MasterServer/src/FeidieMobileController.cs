/*
 * Turns touches into two virtual sticks and a fire button for the saucer controls. Each Update, a
 * touch that begins away from UI claims the left or right half of the screen by its x position.
 * While that finger stays down, its offset from the start point, capped at m_Radius, is that
 * stick's vector, and the stick head is moved to it. A stick whose finger has lifted or vanished
 * returns to zero. Movement code reads the vectors through GetleftVec and GetrightVec.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飞碟的手机操控界面：屏幕左半边拖动是移动摇杆，右半边拖动是炮口摇杆（向量以像素计，最长 m_Radius，
/// 摇杆头 m_Sticks 可为空）；主炮按钮按下的那一帧 GetZhuPaoButtonDown 为 true；主炮冷却显示在 m_CoolingImage 上
/// </summary>
public class FeidieMobileController : MonoBehaviour
{
    public ButtonDrag m_ZhuPaoBtn;
    public Image m_CoolingImage;
    public RectTransform[] m_Sticks = new RectTransform[2];    //0 左摇杆头，1 右摇杆头
    public float m_Radius = 100f;

    int[] m_finger = { -1, -1 };
    Vector2[] m_start = new Vector2[2];
    Vector2[] m_vec = new Vector2[2];
    bool m_zhuPaoWasDown;

    void Update()
    {
        bool[] held = new bool[2];
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.touches[i];
            // Integer division: a width of 1081 splits at 540.
            int side = t.position.x < Screen.width / 2 ? 0 : 1;
            // A new touch takes over its half of the screen, so the latest finger there drives
            // that stick.
            if (t.phase == TouchPhase.Began && !Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(t.fingerId))
            {
                m_finger[side] = t.fingerId;
                m_start[side] = t.position;
            }
            for (int s = 0; s < 2; s++)
            {
                if (t.fingerId != m_finger[s])
                    continue;
                if (t.phase == TouchPhase.Ended)
                {
                    m_finger[s] = -1;
                    continue;
                }
                held[s] = true;
                Vector2 vec = t.position - m_start[s];
                // For example, a drag of (300,400) is 500 long and is clamped to (60,80) with a
                // radius of 100.
                m_vec[s] = vec.magnitude > m_Radius ? vec.normalized * m_Radius : vec;
            }
        }
        for (int s = 0; s < 2; s++)
        {
            // Also clears a side whose finger ended this frame or no longer appears among the
            // touches.
            if (!held[s])
            {
                m_finger[s] = -1;
                m_vec[s] = Vector2.zero;
            }
            if (m_Sticks != null && s < m_Sticks.Length && m_Sticks[s] != null)
                m_Sticks[s].anchoredPosition = m_vec[s];
        }
    }

    public Vector2 GetleftVec()
    {
        return m_vec[0];
    }

    public Vector2 GetrightVec()
    {
        return m_vec[1];
    }

    public bool GetZhuPaoButtonDown()
    {
        bool isDown = m_ZhuPaoBtn != null && m_ZhuPaoBtn.isKeyDown;
        // True only on the first call after the button goes down; because the state is kept per
        // call, only the first caller after a press sees true.
        bool down = isDown && !m_zhuPaoWasDown;
        m_zhuPaoWasDown = isDown;
        return down;
    }

    /// <summary>主炮冷却：已冷却 cur 秒，共需 max 秒；冷却中遮罩按剩余比例显示</summary>
    public void SetCoolingtime(float cur, float max)
    {
        if (m_CoolingImage == null)
            return;
        // For example, cur 1 and max 4 give a fill of 0.75; a max of 0 or less clears the mask.
        m_CoolingImage.fillAmount = max > 0 ? 1f - Mathf.Clamp01(cur / max) : 0f;
    }
}
