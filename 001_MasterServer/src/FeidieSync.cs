/*
 * Keeps a Feidie's pose in step across clients. The controlling side sends position and rotation
 * at most every m_SendRate seconds, and the other sides ease toward the latest pose handed in
 * through AddOBjPosition.
 */
using UnityEngine;

/// <summary>
/// 飞碟同步：操控者每 m_SendRate 秒发送位置和旋转；其他客户端收到后（AddOBjPosition）插值过去
/// </summary>
public class FeidieSync : MonoBehaviour
{
    private Feidie m_feidie;
    private float m_CurrentSendTickCount;
    private float m_SendRate = 0.05f;
    private Vector3 m_EndPos;
    private Quaternion m_EndRot;
    private bool m_hasPackage;

    void Start()
    {
        m_feidie = GetComponent<Feidie>();
        m_EndPos = transform.position;
        m_EndRot = transform.rotation;
    }

    void Update()
    {
        if (m_feidie.CanController())
        {
            m_CurrentSendTickCount += Time.deltaTime;
            if (m_CurrentSendTickCount < m_SendRate)
                return;
            // Resetting to zero instead of subtracting drops any overshoot, so sends never come
            // faster than 20 per second.
            m_CurrentSendTickCount = 0f;
            if (clientMsgLogin.getMe().m_islogin_pclient)
                pClientMsgFlyMechaSync.getMe().SendObjectUpdateToGrounp(transform.position, transform.rotation);
        }
        else if (m_hasPackage)
        {
            // A factor of 10 × deltaTime closes about a sixth of the remaining gap per frame at 60
            // fps.
            transform.position = Vector3.Lerp(transform.position, m_EndPos, 10f * Time.deltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, m_EndRot, 10f * Time.deltaTime);
        }
    }

    public void AddOBjPosition(Vector3 position, Quaternion rotation)
    {
        m_EndPos = position;
        m_EndRot = rotation;
        m_hasPackage = true;
    }
}
