/*
 * Keeps the ragdoll player upright and turned toward mTarget by adding torque to the hip and torso
 * rigidbodies of the player's JointAnimationMgr on each physics step. Awake uses a RotateTarget
 * child, or creates an empty child, and turns it to 90° about Y. C_Movement later rotates that
 * target to turn the body.
 */
using UnityEngine;

/// <summary>
/// 保持身体朝向：用力矩把胯部和躯干转向 mTarget 的朝向（移动时 C_Movement 设置左右）
/// </summary>
public class BalanceRotation : MonoBehaviour
{
    [System.NonSerialized]
    public Transform mTarget;       // 目标朝向
    public float m_BalanceForce = 30f;

    player m_player;

    void Awake()
    {
        RotateTarget target = GetComponentInChildren<RotateTarget>();
        if (target != null)
        {
            mTarget = target.transform;
        }
        else
        {
            mTarget = new GameObject("RotateTarget").transform;
            mTarget.SetParent(transform);
        }
        mTarget.rotation = Quaternion.AngleAxis(90, Vector3.up);
    }

    void Start()
    {
        m_player = GetComponent<player>();
    }

    void FixedUpdate()
    {
        if (m_player == null || m_player.m_JointAnimationMgr == null)
        {
            return;
        }
        Turn(m_player.m_JointAnimationMgr.m_hip);
        Turn(m_player.m_JointAnimationMgr.m_torso);
    }

    void Turn(Rigidbody body)
    {
        if (body == null)
        {
            return;
        }
        Transform t = body.transform;
        // The first cross product turns the body's forward toward the target's forward, and the
        // second pulls its up back to world up; when both are aligned the torque is zero.
        Vector3 torque = Vector3.Cross(t.forward, mTarget.forward) + Vector3.Cross(t.up, Vector3.up);
        // Acceleration mode ignores mass, so m_BalanceForce sets the angular acceleration
        // directly.
        body.AddTorque(torque * m_BalanceForce, ForceMode.Acceleration);
    }
}
