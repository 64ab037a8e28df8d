/*
 * Drives one limb of the walk cycle. JointAnimate receives the current leg phase and pushes this
 * object's rigidbody by torque or by force, as animatioinInfo sets. The push direction is either
 * the limb's own right axis or the hip's direction of travel. With any other direction setting the
 * vector stays zero and nothing moves.
 */
using UnityEngine;

public class C_JointAnimation_4v4 : MonoBehaviour
{
    public JointAnimationsInfo animatioinInfo;

    Rigidbody rig;
    Rigidbody hip;

	// Use this for initialization
	void Start () {
        rig = GetComponent<Rigidbody>();
        // Searches from the root object, so the hip found belongs to the same fighter even when
        // this limb sits deep in the hierarchy.
        hip = transform.root.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
    }

    public void JointAnimate(bool leftForward)
    {
        Vector3 vec = Vector3.zero;
        if (animatioinInfo.bodyDirection == JointAnimationsInfo.BodyDirection.SelfRight)
        {
            vec=transform.right;
        }
        if (animatioinInfo.bodyDirection == JointAnimationsInfo.BodyDirection.RelativeHip)
        {
            vec = hip.velocity.normalized;
        }
        if (animatioinInfo.animationsType == JointAnimationsInfo.AnimationsType.Torque)
        {
            // The back multiplier is used when the phase matches this limb's side: a left limb on
            // a left-forward phase, or a right limb otherwise. The forward multiplier is used in
            // the other cases. Both are negated.
            if ((leftForward && animatioinInfo.IsBodyLeftSide) || (!leftForward && !animatioinInfo.IsBodyLeftSide))
            {
                rig.AddTorque(vec * Time.deltaTime * -animatioinInfo.backForceMultiplier, ForceMode.VelocityChange);
            }
            else
            {
                rig.AddTorque(vec * Time.deltaTime * -animatioinInfo.forwardForceMultiplier, ForceMode.VelocityChange);
            }
        }
        if (animatioinInfo.animationsType == JointAnimationsInfo.AnimationsType.Force)
        {
            // For forces, a right-side limb on a right phase takes the back multiplier only while
            // GetCurWeapon() evaluates false. While it is true, that limb takes the forward
            // multiplier.
            if ((leftForward && animatioinInfo.IsBodyLeftSide) || (!leftForward && !animatioinInfo.IsBodyLeftSide && !transform.root.GetComponent<BehaviorControl_4v4>().GetCurWeapon()))
            {
                rig.AddForce(vec * Time.deltaTime * - animatioinInfo.backForceMultiplier, ForceMode.VelocityChange);
            }
            else
            {
                rig.AddForce(vec * Time.deltaTime *- animatioinInfo.forwardForceMultiplier, ForceMode.VelocityChange);
            }
        }
    }
}
