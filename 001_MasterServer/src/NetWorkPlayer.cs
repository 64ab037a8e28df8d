/*
 * Decides on each fixed step whether this character sends its pose or follows a received one. A
 * controllable character on a client sends through pClientMsgPlayerPosRotition every m_SendRate
 * seconds. Every other character, and every character on the server, moves toward m_endPos and the
 * other m_end targets. Those targets and m_CanSync are public and never written here; LerpDummy
 * only reads them.
 */
using UnityEngine;

/// <summary>
/// 大乱斗的位置同步：自己的角色每 80ms 用 pClientMsgPlayerPosRotition 发送位置和旋转；
/// 其他角色把收到的位置、旋转插值过去
/// </summary>
public class NetWorkPlayer : MonoBehaviour
{
    [System.NonSerialized]
    public player m_player;

    [HideInInspector]
    public Vector3 m_lastPackagePosition;
    [HideInInspector]
    public Vector3 m_endPos;
    [HideInInspector]
    public Quaternion m_endRote;
    [HideInInspector]
    public Quaternion m_endAimBaseRote;
    [HideInInspector]
    public Quaternion m_endTargetRote;
    [HideInInspector]
    public float m_timeStartedLerping;
    [HideInInspector]
    public bool m_CanSync;

    float m_CurrentSendTickCount = 0;
    float m_SendRate = 0.08f;     //  80ms

    void Start()
    {
        m_player = GetComponent<player>();
    }

    void FixedUpdate()
    {
        // If Start found no player component, nothing syncs.
        if (m_player == null)
        {
            return;
        }
        if (m_player.canControl() && !CommonConstants.isServer)
        {
            TickSyncPos();
        }
        else
        {
            LerpDummy();
        }
    }

    void TickSyncPos()
    {
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            return;
        }
        m_CurrentSendTickCount += Time.fixedDeltaTime;
        // Counts in fixed-step time: with 0.02 s steps a send happens about every fourth step, and
        // the reset to zero drops any excess.
        if (m_CurrentSendTickCount < m_SendRate)
        {
            return;
        }
        m_CurrentSendTickCount = 0;
        pClientMsgPlayerPosRotition.getMe().SendPlayerPositionAndRotation(m_player.m_playid);
    }

    void LerpDummy()
    {
        if (!m_CanSync)
        {
            return;
        }
        // Gaps of more than 5 units snap in one call instead of lerping.
        if ((m_endPos - transform.position).magnitude > 5f)
        {
            transform.position = m_endPos;
        }
        else
        {
            // Each call covers 10×deltaTime of the remaining gap, 20% at a 0.02 s step, so motion
            // slows as the target nears; inside FixedUpdate, deltaTime is the fixed step.
            transform.position = Vector3.Lerp(transform.position, m_endPos, 10 * Time.deltaTime);
        }
        Transform hip = m_player.m_JointAnimationMgr.m_hip.transform;
        // Only the hip is slerped; the aim base and balance target below are set directly.
        hip.rotation = Quaternion.Slerp(hip.rotation, m_endRote, 10 * Time.deltaTime);
        if (m_player.m_AimBase != null)
        {
            m_player.m_AimBase.rotation = m_endAimBaseRote;
        }
        if (m_player.m_BalanceRotation != null)
        {
            m_player.m_BalanceRotation.mTarget.rotation = m_endTargetRote;
        }
    }
}
