using UnityEngine;

/// <summary>
/// 平衡旋转：启用时给躯干和臀部刚体加扭矩，让它们转向 mTarget 的朝向（mTarget 由移动设定左右朝向）
/// </summary>
public class BalanceRotation_4v4 : MonoBehaviour
{
    public Transform mTarget;
    public float m_TorqueForce = 50f;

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
        Vector3 forward = mTarget.rotation * Vector3.forward;
        Vector3 up = mTarget.rotation * Vector3.up;
        for (int i = 0; i < m_bodies.Length; i++)
        {
            Rigidbody body = m_bodies[i];
            if (body == null)
                continue;
            Transform t = body.transform;
            Vector3 torque = Vector3.Cross(t.forward, forward) + Vector3.Cross(t.up, up);
            body.AddTorque(torque * m_TorqueForce, ForceMode.Acceleration);
        }
    }
}
