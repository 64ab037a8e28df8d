/*
 * Grows a black hole that pulls nearby bodies in. Its SphereCollider radius grows for a limited
 * time, and every physics step it pulls each rigidbody within radius times m_attractionMultiple
 * toward its centre. The pull strength depends on what is hit: player parts, "Weapon"-tagged
 * objects, or anything else. Players deep inside take heavy damage, and non-player objects shrink.
 * The object destroys itself m_Lifetime seconds after Awake.
 */
using UnityEngine;

public class M_BlackHole : MonoBehaviour {


    private SphereCollider m_SphereCollider; //半径
    
    public float m_BlackHoleScaleEnlargeSpeed = 0.02f;
    public float m_BlackHoleScaleEnlargeTime = 20f;
    private float m_BlackHoleScaleEnlargeTimer;

    public float m_PowerPlayer = 10000;
    public float m_PowerOther = 1000;
    public float m_PowerWeapon = 100;
    public float m_attractionMultiple = 3;
    public float m_PlayerDeathFactorInBlackHoleRadius = 0.8f;  //处于黑洞半径系数0.8中的玩家会被吞噬
    public float m_BlackForceMultiple = 5f;
    public float m_Lifetime = 5f;

    // Use this for initialization
    void Awake ()
    {
        // The lifetime is scheduled once here, so changing m_Lifetime later does not affect this
        // instance.
        Destroy(gameObject,m_Lifetime);
        // Start of the growth window that Update checks against.
        m_BlackHoleScaleEnlargeTimer = Time.time;

        m_SphereCollider = GetComponent<SphereCollider>();

    }

    // Update is called once per frame
    void Update ()
    {

        // Growth stops once m_BlackHoleScaleEnlargeTime seconds have passed. With the default
        // values (a 20 s window and a 5 s lifetime), the radius grows for the whole life of the
        // object.
        if (Time.time - m_BlackHoleScaleEnlargeTimer > m_BlackHoleScaleEnlargeTime)
        {
            return;
        }
        //半径一直变大
        m_SphereCollider.radius += m_BlackHoleScaleEnlargeSpeed * Time.deltaTime / Time.fixedDeltaTime;
        
    }

    void FixedUpdate()
    {
        BlackHoleForce();
     
    }

    //吸引力场
    public void BlackHoleForce()
    {
        // The pull range is the collider radius times m_attractionMultiple. For example, a radius
        // of 1 with the default multiple of 3 gives a 3-unit range.
        Collider[] coliders = Physics.OverlapSphere(transform.position, m_SphereCollider.radius * m_attractionMultiple);
        foreach (var colider in coliders)
        {
            Rigidbody rigidbody = colider.GetComponent<Rigidbody>();

            // Holds a distance, not a vector; it drives both the force band and the death check.
            float dir=(colider.transform.position - transform.position).magnitude; //方向=玩家位置-黑洞位置
            float dirmax = m_SphereCollider.radius* m_attractionMultiple; //最大范围
            // Distance over radius, clamped to 1, so only objects inside the radius shrink. At
            // half the radius an object's scale halves on every physics step.
            float magnitude = dir / m_SphereCollider.radius;
            if (magnitude > 1)
            {
                magnitude = 1;
            }

            // Colliders without a Rigidbody are skipped only after these values have been
            // computed.
            if (!colider.GetComponent<Rigidbody>())
            {
                continue;
            }


            if (colider.CompareTag("Rigidbodys"))
            {
                player playerscp = colider.transform.root.GetComponent<player>();

                AddForceForBlackHole( colider,rigidbody, dir, m_PowerPlayer, dirmax);
                //吞噬玩家
                if (dir <= m_SphereCollider.radius * m_PlayerDeathFactorInBlackHoleRadius)
                {
                    // Players within m_PlayerDeathFactorInBlackHoleRadius of the radius (0.8 ×
                    // radius by default) take 1000 damage on each physics step. The damage is sent
                    // with the body-part index.
                    int index = colider.transform.GetComponent<RigidBodyIndexHolder>().Index;
                    playerscp.m_healthHandle.PlayerSendTakeDamage(1000, gameObject, Vector3.zero,index);
                }

            }
            else if (colider.tag == "Weapon")
            {
                AddForceForBlackHole(colider, rigidbody, dir, m_PowerWeapon, dirmax);
                // Weapons keep shrinking on every physics step while they are inside the radius.
                colider.transform.localScale *= magnitude;
            }
            else
            {
                AddForceForBlackHole(colider, rigidbody, dir, m_PowerOther, dirmax);
                colider.transform.localScale *= magnitude;
            }
        }
    }

    //黑洞增减力根据距离
    public void AddForceForBlackHole(Collider other,Rigidbody rigidbody, float dir,float Power,float x)
    {

        // The range x is split at its half. The outer band gets an acceleration of Power ×
        // fixedDeltaTime, and the inner band gets that times m_BlackForceMultiple; the negative
        // explosion force points toward the centre. For example, 10000 × 0.02 gives 200 outside
        // and 1000 inside with the multiple at 5.
        if (dir > x / 2)
        {
            rigidbody.AddExplosionForce(-Power * Time.fixedDeltaTime, transform.position, x, 0.0f, ForceMode.Acceleration);  //减弱引力区域内玩家的速度，防止高速飞出区域

        }
        else if (dir <= x / 2)
        {

            rigidbody.AddExplosionForce(-Power * m_BlackForceMultiple * Time.fixedDeltaTime, transform.position, x, 0.0f, ForceMode.Acceleration);  //近距离黑洞效应所带来的力量

            // In the inner band the velocity also loses 20% on each physics step.
            rigidbody.velocity = rigidbody.velocity * 0.8f;
        }
    }

    //收缩物体
    public void ShrinkObj(Transform target, float dir, float dirmax)
    {
        // Scales every axis by distance over max distance, clamped to 1. For example, 1.5 of 3
        // halves the object.
        float bodyScale = dir / dirmax;
        if (bodyScale > 1)
        {
            bodyScale = 1;
        }

        // 收缩目标，这里是黑洞吸引目标的物体，为target
        target.localScale = new Vector3(target.localScale.x * bodyScale, target.localScale.y * bodyScale, target.localScale.z * bodyScale);
    }

}
