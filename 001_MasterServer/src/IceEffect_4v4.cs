/*
 * An impact effect that shrinks linearly over m_LifeTime. After OnCollision it follows a helper
 * object parented to the struck transform, and it destroys that helper when it is destroyed
 * itself. A Rigidbodys-tagged hit with a Rigidbody raises drag on every rigidbody that the
 * player's PlayerRigidBodyMgr_4v4 lists, more on the hit part than on the rest.
 */
using UnityEngine;

public class IceEffect_4v4 : MonoBehaviour
{
    [HideInInspector]
    public float m_timecount;//计时器，给控制时间用

    [HideInInspector]
    public Vector3 m_FirstScale;

    public float m_AddHitRigDrag = 5;//被击中的未知阻尼
    public float m_AddHitRigAngleDrag = 8;//被击中的角阻尼

    public float m_AddOtherRigDrag = 2;//没被击中的其他刚性体阻尼
    public float m_AddOtherRigAngleDrag = 3;//没被击中的其他刚性体角阻尼


    public float m_LifeTime = 10f;//存在最大时间

    public Transform followtrans;//跟随位置

    void Awake()
    {
        m_FirstScale = transform.localScale;
    }
    void Update()
    {
        m_timecount = m_timecount + Time.deltaTime;
        // The scale factor is (life − elapsed) / life. For example, with life 10 at 2.5 s, the
        // effect is at 0.75 of its first scale.
        transform.localScale = m_FirstScale * ((m_LifeTime - m_timecount) / m_LifeTime); ;//随着时间，粒子特效缩小
        if (followtrans)
            transform.position = followtrans.position;

    }
    void OnDestroy()
    {
        if (followtrans)
            Destroy(followtrans.gameObject);
    }
    public void OnCollision(Collision collision)
    {
        // Only the first collision is handled; later calls return because the helper already
        // exists.
        if (followtrans)
            return;

        followtrans = new GameObject().transform;
        followtrans.position = transform.position;
        followtrans.SetParent(collision.transform);

        Rigidbody otherRigid = collision.gameObject.GetComponent<Rigidbody>();
        if (otherRigid)
        {
            if (collision.collider.CompareTag("Rigidbodys"))
            {
                IceSpecial(otherRigid);//冰类子弹独有
            }
        }


    }

    public void IceSpecial(Rigidbody rig)
    {
        PlayerRigidBodyMgr_4v4 bodyMgr = rig.transform.root.GetComponent<PlayerRigidBodyMgr_4v4>();
        if (!bodyMgr)
            return;
        if (bodyMgr)//隔空冻结效果
        {
            for (int i = 0; i < bodyMgr.m_AllRigidBodies.Length; i++)
            {
                Rigidbody tempRig = bodyMgr.m_AllRigidBodies[i];
                if (tempRig == rig)
                {
                    // Drag is added to the current values. With the defaults, the hit part gains 5
                    // drag and 8 angular drag, and every other part gains 2 and 3.
                    tempRig.drag = tempRig.drag + m_AddHitRigDrag;
                    tempRig.angularDrag = tempRig.angularDrag + m_AddHitRigAngleDrag;

                }
                else
                {
                    tempRig.drag = tempRig.drag + m_AddOtherRigDrag;
                    tempRig.angularDrag = tempRig.angularDrag + m_AddOtherRigAngleDrag;


                }
            }
        }
    }
}
