/*
 * Grows a sphere collider for a fixed time after Awake and, each physics step, pulls every
 * rigidbody within a multiple of that radius toward the center. Player body parts, weapons and
 * other objects get separate pull strengths, and non-player objects also shrink while inside the
 * radius. AddForceForBlackHole applies the pull, with a stronger, damped pull in the inner half.
 */
using UnityEngine;
using System;

public class BlackHole_4v4 : MonoBehaviour
{
    public float m_BlackHoleScaleEnlargeSpeed = 0.02f;
    public float m_BlackHoleScaleEnlargeTime = 20;
    private float m_BlackHoleScaleEnlargeTimer;
    public float m_PowerPlayer = 10000;
    public float m_PowerOther = 1000;
    public float m_PowerWeapon = 100;
    public bool m_IsServer;
    public float m_attractionMultiple = 3;
    public float m_PlayerDeathFactorInBlackHoleRadius = 0.8f;
    public float m_BlackForceMultiple = 5;
    SphereCollider m_SphereCollider;

    void Awake( )
    {
        m_BlackHoleScaleEnlargeTimer = Time.time;
        m_SphereCollider = GetComponent<SphereCollider>();
    }
    void Update()
    {
        if (Time.time - m_BlackHoleScaleEnlargeTimer > m_BlackHoleScaleEnlargeTime)
            return;
        // Growth is scaled by deltaTime/fixedDeltaTime, so the radius gains
        // m_BlackHoleScaleEnlargeSpeed per physics step's worth of time: 0.02 with 0.02 s steps is
        // 1 unit per second.
        m_SphereCollider.radius = m_SphereCollider.radius + m_BlackHoleScaleEnlargeSpeed * Time.deltaTime / Time.fixedDeltaTime;

    }

    void FixedUpdate()
    {
        BlackHoleForce();

    }
    /// <summary>
    /// 黑洞力产生的效果
    /// </summary>
    public void BlackHoleForce()
    {
        foreach (Collider other in Physics.OverlapSphere(transform.position, m_SphereCollider.radius * m_attractionMultiple))
        {
            Rigidbody rigidbody = other.GetComponent<Rigidbody>();
            float dir = (other.transform.position - transform.position).magnitude;
            // Outer reach of the pull: radius 2 with m_attractionMultiple 3 reaches 6 units.
            float XDir = m_SphereCollider.radius * m_attractionMultiple;
            // Distance over radius, capped at 1, so only objects inside the radius shrink; one
            // sitting at half the radius has its scale halved every physics step.
            float ScaleDir = dir / m_SphereCollider.radius;
            if (ScaleDir > 1)
                ScaleDir = 1;
            // Colliders without a rigidbody take no pull.
            if (!other.GetComponent<Rigidbody>())
                continue;
            if (other.CompareTag("Rigidbodys"))
            {
                Player_4v4 player = other.transform.root.GetComponent<Player_4v4>();
                AddForceForBlackHole(other, rigidbody, dir, m_PowerPlayer, XDir);
                if (dir <= m_SphereCollider.radius * m_PlayerDeathFactorInBlackHoleRadius)
                {
                    int index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;

                }
            }
            else if (other.tag== "Weapon")
            {
                AddForceForBlackHole(other, rigidbody, dir, m_PowerWeapon, XDir);
                other.transform.localScale *=  ScaleDir;
            }
            else
            {
                AddForceForBlackHole(other, rigidbody, dir, m_PowerOther, XDir);
                other.transform.localScale *= ScaleDir;
            }
        }
    }
    /// <summary>
    /// 添加黑洞力
    /// </summary>
    /// <param name="other"></param>
    /// <param name="rigidbody"></param>
    /// <param name="dir"></param>
    /// <param name="Power"></param>
    /// <param name="x"></param>
    public void AddForceForBlackHole(Collider other, Rigidbody rigidbody, float dir,float Power, float x)
    {
        // A negative explosion force pulls toward the center and weakens with distance up to x;
        // inside x/2 the pull is m_BlackForceMultiple times stronger and velocity loses 20% each
        // call, which slows objects near the center.
        if (dir > x / 2)
        {
            rigidbody.AddExplosionForce(-Power * Time.fixedDeltaTime, this.transform.position, x, 0f, ForceMode.Acceleration);//力量权重
        }
        else if (dir <= x / 2)
        {
            rigidbody.AddExplosionForce(-Power * m_BlackForceMultiple * Time.fixedDeltaTime, this.transform.position, x, 0f, ForceMode.Acceleration);//力量权重
            rigidbody.velocity = rigidbody.velocity * 0.8f;
        }
    }

    /// <summary>
    /// Same capped distance ratio as in BlackHoleForce, but against any dirmax, applied equally to
    /// all three axes.
    /// </summary>
    public void ShrinkObj(Transform target, float dir, float dirmax)
    {
        float scale = dir / dirmax;
        if (scale > 1)
            scale = 1;
        target.localScale = new Vector3(target.localScale.x * scale, target.localScale.y * scale, target.localScale.z * scale);
    }
}
