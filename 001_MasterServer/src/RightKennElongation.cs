using UnityEngine;

/// <summary>
/// 路飞皮肤右腿伸长：挂在右膝下名为 "3" 的子物体上，Elongation 沿方向伸出再收回
/// </summary>
public class RightKennElongation : MonoBehaviour
{
    public float m_Length = 3f;     // 最远伸出距离
    public float m_Time = 0.3f;     // 伸出加收回的时间
    Vector3 m_dir;                  // 伸长方向，为零表示空闲
    Vector3 m_localPos;
    float m_t;

    // 没有在伸长
    public bool Vect3IsZero
    {
        get { return m_dir == Vector3.zero; }
    }

    void Awake()
    {
        m_localPos = transform.localPosition;
    }

    public void Elongation(Vector3 vec)
    {
        m_dir = new Vector3(vec.x, vec.y, 0).normalized;
        m_t = 0;
    }

    void Update()
    {
        if (Vect3IsZero)
        {
            return;
        }
        m_t += Time.deltaTime;
        if (m_t >= m_Time || transform.parent == null)
        {
            m_dir = Vector3.zero;
            transform.localPosition = m_localPos;
            return;
        }
        // 前一半伸出，后一半收回
        float k = 1 - Mathf.Abs(2 * m_t / m_Time - 1);
        transform.position = transform.parent.position + m_dir * (m_Length * k);
    }
}
