/*
 * Turns the torso and hip rigidbodies toward mTarget with a damped spring torque on each physics
 * step. Awake keeps a target set in the inspector, or else uses a RotateTarget child or creates an
 * empty child. Start finds the Torso and Hip parts; a missing part leaves a null slot that
 * FixedUpdate skips.
 */
using UnityEngine;

/// <summary>
/// 平衡旋转：启用时给躯干和臀部刚体加扭矩（带角速度阻尼），让它们转向 mTarget 的朝向（mTarget 由移动设定左右朝向）
/// </summary>
public class BalanceRotation_4v4 : MonoBehaviour
{
    public Transform mTarget;
    public float m_TorqueForce = 50f;
    public float m_Damping = 5f;    //角速度阻尼，防止来回摆

    Rigidbody[] m_bodies;

    void Awake()
    {
        if (mTarget == null)
        {
            RotateTarget target = GetComponentInChildren<RotateTarget>();
            if (target != null)
            {
                mTarget = target.transform;
            }
            else
            {
                mTarget = new GameObject("BalanceTarget").transform;
                mTarget.SetParent(transform, false);
            }
        }
    }

    void Start()
    {
        Torso torso = GetComponentInChildren<Torso>();
        Hip hip = GetComponentInChildren<Hip>();
        m_bodies = new Rigidbody[] { torso != null ? torso.GetComponent<Rigidbody>() : null, hip != null ? hip.GetComponent<Rigidbody>() : null };
    }

    void FixedUpdate()
    {
        // Both target axes are used, so tilting mTarget tilts the body too, not only its heading.
        Vector3 forward = mTarget.rotation * Vector3.forward;
        Vector3 up = mTarget.rotation * Vector3.up;
        for (int i = 0; i < m_bodies.Length; i++)
        {
            Rigidbody body = m_bodies[i];
            if (body == null)
                continue;
            Transform t = body.transform;
            // The damping term opposes the current spin so the body settles instead of swinging.
            // For example, a body spinning at 2 rad/s with no misalignment gets -2*5 = -10 of
            // acceleration.
            Vector3 torque = (Vector3.Cross(t.forward, forward) + Vector3.Cross(t.up, up)) * m_TorqueForce - body.angularVelocity * m_Damping;
            body.AddTorque(torque, ForceMode.Acceleration);
        }
    }
}
