/*
 * Steers one flying sword toward different anchor transforms or an enemy. SwordMgr calls exactly
 * one of these methods per frame. Each Slerp or Lerp fraction is a step size divided by the
 * current angle or distance, so the sword moves a near-constant amount per frame instead of a
 * fixed share of the gap. Once the gap is smaller than one step, the fraction exceeds 1, gets
 * clamped, and the sword snaps onto the goal. A dead target makes the sword ask its manager for a
 * new one.
 */
using UnityEngine;

public class SwordAI:MonoBehaviour
{
    public int id;
    public Transform ArroundPoint;
    public Transform AttackArroundPoint;
    public Transform FollowPoint;
    public Transform up;
    public Transform right;
    public Transform left;
    /// <summary>
    /// Phase of the sine bob. Start gives it a random value so several swords do not bob in step.
    /// </summary>
    float angle;

    SwordMgr sMgr;
    public player attackTarget;

    public float rotateSpeed = 200;
    public float rotateSpeed2 = 300;

    public float arroundMoveSpeed = 20;
    public float sinY = 0.15f;
    public float AttackModesinY = 0.1f;
    public float MoveSpeed = 20;
    public float AttcakMoveSpeed = 20;

    public float AttackRotateSpeed = 10;

    public void SetTarget(player _target)
    {
        attackTarget = _target;
    }

    public void SetMgr(SwordMgr _mgr)
    {
        sMgr = _mgr;
    }

    public void Start()
    {
        angle = UnityEngine.Random.Range(0, 360);
       
    }
    public void Arround()
    {
        // The integer Range excludes its upper bound, so the phase advances 1 to 4 radians per
        // second, picked again every frame.
        angle += UnityEngine.Random.Range(1, 5) * Time.deltaTime;
        Quaternion lookp = ArroundPoint.rotation;
        // Example: rotateSpeed 200 at deltaTime 0.02 is a 4 degree step. With the sword 40 degrees
        // off, t = 0.1, so it turns 4 degrees this frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookp,rotateSpeed* Time.deltaTime / Quaternion.Angle(transform.rotation, lookp));
        Vector3 currenttargetpos = ArroundPoint.position;
        transform.position = Vector3.Lerp(transform.position, currenttargetpos, arroundMoveSpeed*Time.deltaTime / Vector3.Distance(transform.position, ArroundPoint.position));


        float y = sinY*Mathf.Sin(angle);
        // The bob is added after the lerp, and the next frame's lerp pulls the sword back, so it
        // wobbles vertically around ArroundPoint.
        transform.position+=new Vector3(0,y,0);
    }
    public void AttackArround()
    {
        angle += UnityEngine.Random.Range(1, 5) * Time.deltaTime;
        Quaternion lookp = AttackArroundPoint.rotation;
        transform.rotation = Quaternion.Slerp(transform.rotation, lookp, rotateSpeed2 * Time.deltaTime / Quaternion.Angle(transform.rotation, lookp));
        Vector3 currenttargetpos = AttackArroundPoint.position;
        transform.position = Vector3.Lerp(transform.position, currenttargetpos, arroundMoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, currenttargetpos));


        float y = AttackModesinY * Mathf.Sin(angle);
        // In this mode the bob runs along the sword's own forward axis rather than world up.
        transform.position += transform.forward * y;
    }
    public void Forward()
    {
        Quaternion lookp = right.rotation;
        // Not scaled by deltaTime, so the sword turns about 10 degrees toward right's rotation on
        // every call.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookp, 10/ Quaternion.Angle(transform.rotation, lookp));
        Vector3 currenttargetpos = FollowPoint.position;
        transform.position = Vector3.Lerp(transform.position, currenttargetpos, MoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, currenttargetpos));
    }

    public void Back()
    {
        Quaternion lookp = left.rotation;
        // Same as Forward, but the sword faces the left transform's rotation.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookp, 10 / Quaternion.Angle(transform.rotation, lookp));
        Vector3 currenttargetpos = FollowPoint.position;
        transform.position = Vector3.Lerp(transform.position, currenttargetpos, MoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, currenttargetpos));
    }


    public void AttackTarget()
    {
        if (attackTarget == null)
        {
            return;
        }
        if (!attackTarget.isDead())
        {
            // The sword aims at the target's Hip child, not its root position.
            Vector3 attackposition = attackTarget.GetComponentInChildren<Hip>().transform.position;
            Quaternion lookp = Quaternion.LookRotation(attackposition - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookp, AttackRotateSpeed / Quaternion.Angle(transform.rotation, lookp));
            // The goal stops 0.1 short of the hip along the approach line. For example, from 2
            // units away the goal is 1.9 units ahead.
            Vector3 currenttargetpos =attackposition- (attackposition- transform.position).normalized*0.1f;
            // Moves at half of AttcakMoveSpeed per second toward that goal.
            transform.position = Vector3.Lerp(transform.position, currenttargetpos, AttcakMoveSpeed*0.5f * Time.deltaTime / Vector3.Distance(transform.position, currenttargetpos));
        }
        else
        {
            sMgr.ChangeTarget(this);
        }
    }
}
