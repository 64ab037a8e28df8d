/*
 * Moves one floating sword each frame toward an anchor: an orbit point, an attack-orbit point, a
 * follow point with a left or right facing, or a target player's hip. SwordMgr_4v4 chooses which
 * method runs each frame and sets itself through SetMgr in its Start; each method turns and moves
 * at a roughly steady rate by dividing the step by the remaining angle or distance.
 */
using UnityEngine;

public class SwordAI_4v4 : MonoBehaviour
{
    public int id;
    public Transform ArroundPoint;
    public Transform AttackArroundPoint;
    public Transform FollowPoint;
    public float rotateSpeed = 200;
    public float rotateSpeed2 = 300;
    public float arroundMoveSpeed = 20;
    public float sinY = 0.15f;
    public float AttackModesinY = 0.1f;
    public float MoveSpeed = 20;
    public float AttcakMoveSpeed = 20;
    public float AttackRotateSpeed = 10;
    public Transform up;
    public Transform right;
    public Transform left;
    private float angle;
    private SwordMgr_4v4 sMgr;
    public Player_4v4 attackTarget;

    public void SetTarget(Player_4v4 _target)
    {
        attackTarget = _target;
    }

    public void SetMgr(SwordMgr_4v4 _mgr)
    {
        sMgr = _mgr;
    }

    // Use this for initialization
    public void Start ()
    {
        angle = UnityEngine.Random.Range(0, 360);
    }
	
	public void Arround ()
    {
        // Random.Range with ints returns 1 to 4, so the bob phase advances a random 1 to 4 radians
        // per second.
        angle += (UnityEngine.Random.Range(1, 5)*Time.deltaTime);
        Quaternion tobe = ArroundPoint.rotation;
        // Dividing by the remaining angle turns at about rotateSpeed degrees per second: 200 at
        // 0.02 s with 40° left gives t = 0.1, a 4° step; t clamps to 1 when close.
        transform.rotation = Quaternion.Slerp(transform.rotation, tobe, rotateSpeed * Time.deltaTime / Quaternion.Angle(transform.rotation, tobe));
        transform.position = Vector3.Lerp(transform.position, ArroundPoint.position, arroundMoveSpeed *Time.deltaTime / Vector3.Distance(transform.position, ArroundPoint.position));
        float disY = sinY * Mathf.Sin(angle);
        // The sine value is added every frame on top of the lerped position, not set as a fixed
        // offset from it.
        transform.position += new Vector3(0, disY, 0);
    }

    public void AttackArround()
    {
        angle += (UnityEngine.Random.Range(1, 5) * Time.deltaTime);
        Quaternion tobe = AttackArroundPoint.rotation;
        transform.rotation = Quaternion.Slerp(transform.rotation, tobe, rotateSpeed2 * Time.deltaTime / Quaternion.Angle(transform.rotation, tobe));
        transform.position = Vector3.Lerp(transform.position, AttackArroundPoint.position, arroundMoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, AttackArroundPoint.position));
        float disY = AttackModesinY * Mathf.Sin(angle);
        // In attack orbit the bob runs along the sword's forward axis instead of Y.
        transform.position += transform.forward * disY;
    }

    public void Forward()
    {
        Quaternion tobe = right.rotation;
        // No deltaTime here: t = 10/angle gives about 10 degrees per frame, so turn speed follows
        // frame rate.
        transform.rotation = Quaternion.Slerp(transform.rotation, tobe, 10 / Quaternion.Angle(transform.rotation, tobe));
        transform.position = Vector3.Lerp(transform.position, FollowPoint.position, MoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, FollowPoint.position));
    }

    public void Back()
    {
        Quaternion tobe = left.rotation;
        transform.rotation = Quaternion.Slerp(transform.rotation, tobe, 10 / Quaternion.Angle(transform.rotation, tobe));
        transform.position = Vector3.Lerp(transform.position, FollowPoint.position, MoveSpeed * Time.deltaTime / Vector3.Distance(transform.position, FollowPoint.position));
    }

    public void AttackTarget()
    {
        if (attackTarget == null)
            return;
        if (!attackTarget.isDead())
        {
            Vector3 pos = attackTarget.GetComponentInChildren<Hip>().transform.position;
            Quaternion tobe = Quaternion.LookRotation(pos - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, tobe, AttackRotateSpeed / Quaternion.Angle(transform.rotation, tobe));
            // Aims 0.1 units short of the hip along the approach line, closing at half
            // AttcakMoveSpeed.
            Vector3 target = pos - (pos - transform.position).normalized * 0.1f;
            transform.position = Vector3.Lerp(transform.position, target, AttcakMoveSpeed * 0.5f * Time.deltaTime / Vector3.Distance(transform.position, target));
        }
        else
        {
            // A dead target makes the manager pick another one.
            sMgr.ChangeTarget(this);
        }
    }
}
