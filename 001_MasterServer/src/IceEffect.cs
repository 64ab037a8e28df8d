/*
 * A shrinking ice marker that sticks to what it hit and slows a struck player. OnCollision creates
 * an empty follow object parented to the hit transform, and Update copies that object's position.
 * For a body part tagged Rigidbodys, IceSpecial adds drag to every rigidbody of that player, more
 * to the hit one. Destroying the effect also destroys the follow object.
 */
using UnityEngine;

public class IceEffect : MonoBehaviour
{
    public float m_LifeTime = 10f;
    //hit rigidbody 打中的rigidbody
    public float m_AddHitRigDrag = 5f;
    public float m_AddHitRigAngleDrag = 8f;
    //other rigidbody 其他的刚体
    public float m_AddOtherRigDrag = 2f;
    public float m_AddOtherRigAngleDrag = 3;
    [HideInInspector]
    public float m_timecount = 0;
    [HideInInspector]
    public Vector3 m_FirstScale;

    public Transform followtrans;
    private void Awake()
    {
        m_FirstScale = transform.localScale;
    }
    private void OnDestroy()
    {
        if (followtrans)
        {
            Destroy(followtrans.gameObject);
        }
    }
    private void Update()
    {
        m_timecount += Time.deltaTime;
        // Scale falls linearly from full to zero over m_LifeTime. With 10 seconds, at 4 seconds it
        // is 60% of its first size. Past m_LifeTime the factor goes negative.
        transform.localScale = m_FirstScale * ((m_LifeTime - m_timecount) / m_LifeTime);
        if (followtrans)
        {
            transform.position = followtrans.position;
        }
    }
    public void IceSpecial(Rigidbody rig)
    {
        var pp = rig.transform.root.GetComponent<player>();
        if (!pp)
        {
            return;
        }
        PlayerRigidBodyMgr pmrMgr = pp.m_PlayerRigidBodyMgr;
        for (int i = 0; i < pmrMgr.m_AllRigidBodies.Length; i++)
        {
            var jointrig = pmrMgr.m_AllRigidBodies[i];
            if (jointrig == rig)
            {
                jointrig.drag += m_AddHitRigDrag;
                jointrig.angularDrag += m_AddHitRigAngleDrag;
            }
            else
            {
                jointrig.drag += m_AddOtherRigDrag;
                jointrig.angularDrag += m_AddOtherRigAngleDrag;
            }
        }
    }

    public void OnCollision(Collision collision)
    {
        // Only the first collision attaches the effect.
        if (followtrans)
        {
            return;
        }
        followtrans = new GameObject().transform;
        followtrans.position = transform.position;
        followtrans.SetParent(collision.transform);
        var rig = collision.gameObject.GetComponent<Rigidbody>();
        if (rig && collision.collider.CompareTag("Rigidbodys"))

        {
            IceSpecial(rig);


        }
    }
}
