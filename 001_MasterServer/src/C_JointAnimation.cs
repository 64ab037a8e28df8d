/*
 * Drives one leg joint of a walking ragdoll. Each JointAnimate call pushes the leg's rigidbody
 * along a chosen direction, using the back or the forward strength depending on which leg leads
 * and which side this leg is on.
 */
using UnityEngine;

public class C_JointAnimation : MonoBehaviour
{
    /// <summary>
    /// 动作信息
    /// </summary>
    public JointAnimationsInfo animatioinInfo;

    /// <summary>
    /// 腿刚体
    /// </summary>
    private Rigidbody rig;

    /// <summary>
    /// 胯刚体
    /// </summary>
    private Rigidbody hip;

    void Start()
    {
        rig = GetComponent<Rigidbody>();
        hip = transform.root.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
    }

    public void JointAnimate(bool leftForward)
    {
        Vector3 dir = Vector3.zero;
        // If bodyDirection matches neither case, dir stays zero and nothing is pushed; the same
        // happens with Hip while the hip is at rest.
        if (animatioinInfo.bodyDirection == JointAnimationsInfo.BodyDirection.SelfRight)
        {
            dir = transform.right;
        }
        if (animatioinInfo.bodyDirection == JointAnimationsInfo.BodyDirection.Hip)
        {
            dir = hip.velocity.normalized;
        }

        if (animatioinInfo.animationsType == JointAnimationsInfo.AnimationsType.AngleMotor)
        {
            // The leg on the leading side gets the back multiplier and the other leg gets the
            // forward one; both are negated and scaled by the frame time.
            if ((leftForward && animatioinInfo.IsBodyLeftSide) || (!leftForward && !animatioinInfo.IsBodyLeftSide))
            {
                rig.AddTorque(dir * Time.deltaTime * -animatioinInfo.backForceMultiplier, ForceMode.Acceleration);
            }
            else
            {
                rig.AddTorque(dir * Time.deltaTime * -animatioinInfo.forwardForceMultiplier, ForceMode.Acceleration);
            }
        }

        if (animatioinInfo.animationsType == JointAnimationsInfo.AnimationsType.Force)
        {
            // Because && binds tighter than ||, m_HasWeapon only matters for a right-side leg
            // while the right leads; a left leg with leftForward always takes the back force.
            if ((leftForward && animatioinInfo.IsBodyLeftSide) ||
                (!leftForward && !animatioinInfo.IsBodyLeftSide) && !transform.root.GetComponent<BehaviorControl>().m_HasWeapon)
            {
                rig.AddForce(dir * Time.deltaTime * -animatioinInfo.backForceMultiplier, ForceMode.Acceleration);
            }
            else
            {
                rig.AddForce(dir * Time.deltaTime * -animatioinInfo.forwardForceMultiplier, ForceMode.Acceleration);
            }
        }
    }
}
