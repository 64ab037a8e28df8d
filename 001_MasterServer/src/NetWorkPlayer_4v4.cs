/*
 * Synchronises a player between clients. For the locally controlled player on a client,
 * FixedUpdate sends the averaged ragdoll position, hip rotation, aim rotation and balance target
 * rotation every m_SendRate seconds. Every other copy, including the server's, moves toward
 * m_endPos and m_endRote and copies the aim rotations from the public m_end fields, which other
 * code fills. m_CanSync gates only the position and hip smoothing, not the aim copy.
 */
using UnityEngine;

public class NetWorkPlayer_4v4 : MonoBehaviour
{
    [HideInInspector]
    public Player_4v4 m_player;

    [HideInInspector]
    public Quaternion m_endRote;
    [HideInInspector]
    public Vector3 m_endPos;
    [HideInInspector]
    public Quaternion m_endAimBaseRote;
    [HideInInspector]
    public Quaternion m_endTargetRote;

    [HideInInspector]
    public bool m_CanSync;

    private Transform hip;

    float m_CurrentSendTickCount = 0;
    float m_SendRate = 0.08f;     //  80ms

    #region unity event function

    void Start()
    {
        m_player = GetComponent<Player_4v4>();
        // The hip transform is cached because LerpDummy rotates it every fixed step.
        hip = m_player.m_JointAnimationMgr.m_hip.transform;
    }


    void FixedUpdate()
    {
        if (m_player.canControl() && !CommonConstants.isServer)
        {
            TickSyncPos(); 
        }
        else
        {
            LerpDummy();
            ReceiveSyncAim();
        }
    }

    #endregion

    void ResetCurrentSendTickTime()
    {
        m_CurrentSendTickCount = 0;
    }

    void TickSyncPos()
    {
        // Unscaled time keeps the send rate independent of Time.timeScale.
        m_CurrentSendTickCount += Time.fixedUnscaledDeltaTime;
        if (m_CurrentSendTickCount >= m_SendRate)
        {
            NetworkPositionPackage package = CreateNetworkPositionPackage();
            M4v4ClientMsgPlayerPosRotition.getMe().SendPlayerPositionAndRotation(m_player.m_playid, package);

            Quaternion aimRote = m_player.m_AimBase.rotation;
            Quaternion targetRote = m_player.m_BalanceRotation.mTarget.rotation;

            M4v4ClientMsgPlayerAim.getMe().SendPlayerAim(m_player.m_playid, aimRote, targetRote);

            // The counter is reset to 0 rather than reduced, so leftover time is dropped and a
            // send happens on the first fixed step at or after 0.08 s.
            ResetCurrentSendTickTime();
        }
    }

    void LerpDummy()
    {
        if (!m_CanSync)
            return;

        // A gap over 5 units snaps at once; smaller gaps move 10 times deltaTime of the way each
        // step, so with a 0.02 s step 20% of the remaining distance.
        if ((this.m_endPos - transform.position).magnitude > 5f)
        {
            transform.position = this.m_endPos;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, this.m_endPos, 10 * Time.deltaTime);
        }

        hip.rotation = Quaternion.Slerp(hip.rotation, this.m_endRote, 10 * Time.deltaTime);
    }

    void ReceiveSyncAim()
    {
        // Aim rotations are applied directly, without smoothing.
        m_player.m_AimBase.rotation = this.m_endAimBaseRote;
        m_player.m_BalanceRotation.mTarget.rotation = this.m_endTargetRote;
    }

    NetworkPositionPackage CreateNetworkPositionPackage()
    {
        Player_4v4 player = m_player;
        PlayerRigidBodyMgr_4v4 rigidBodyMgr = player.m_PlayerRigidBodyMgr;

        Vector3 position = Vector3.zero;
        // The sent position is the mean of all ragdoll rigidbody positions, not the hip alone.
        for (int i = 0; i < rigidBodyMgr.m_AllRigidBodies.Length; i++)
        {
            position += rigidBodyMgr.m_AllRigidBodies[i].transform.position;
        }

        position /= rigidBodyMgr.m_AllRigidBodies.Length;

        // The position is pushed 0.05 s ahead along hip velocity; a velocity of (4,0,0) adds 0.2
        // to x.
        Vector3 extrapolationPos = position + rigidBodyMgr.m_HipRigidBody.velocity * 0.05f;
        Quaternion rotation = rigidBodyMgr.m_HipRigidBody.transform.rotation;

        return new NetworkPositionPackage
        {
            Position = extrapolationPos,
            Rotation = rotation
        };
    }
}
