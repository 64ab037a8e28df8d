/*
 * A projectile that flies in the XY plane with rising speed until its first collision with
 * something other than a bullet, and then sticks. On sticking, its own rigidbody is removed, its
 * collider becomes a trigger, and a helper transform parented to the hit object carries it along.
 * After that, each physics step pushes the struck rigidbody along the bullet's forward, and a
 * struck player part receives damage once.
 */
using UnityEngine;

public class Launcher1Bullet_4v4 : BulletBase_4v4
{
    [HideInInspector]
    public BoxCollider m_collider;
    [HideInInspector]
    public Rigidbody m_rigidbody;
    [HideInInspector]
    public Transform followtrans;

    public float _FirstVelocity = 200f;

    public override void Start()
    {
        base.Start();
        m_collider = GetComponent<BoxCollider>();
        // This launch velocity lasts only until the first FixedUpdate, where Fly overwrites it.
        m_rigid.velocity = transform.forward * _FirstVelocity;
    }

    void FixedUpdate()
    {
        if (!followtrans && !m_rigidbody && m_rigid)
        {
            Fly();
            return;
        }

        if (followtrans)
            transform.position = followtrans.position;

        if (m_rigidbody)
        {
            // The force on each step is forward XY × m_Speed × fixedDeltaTime × 100. m_Speed stops
            // growing once Fly is no longer called.
            m_rigidbody.AddForce(new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0) * 100);
        }

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (followtrans)
            Destroy(followtrans.gameObject);
    }

    public override void Fly()
    {
        // Velocity is forward XY × m_Speed × fixedDeltaTime, so m_Speed 1000 with a 0.02 s step
        // gives 20 units per second. m_Speed then rises by m_SpeedMult per second until it reaches
        // m_SpeedMax.
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<BulletBase_4v4>())
            return;

        if (followtrans)
            return;

        m_collider.isTrigger = true;
        Destroy(m_rigid);

        followtrans = new GameObject().transform;
        followtrans.position = transform.position;
        followtrans.SetParent(collision.transform);
        m_rigidbody = collision.gameObject.GetComponent<Rigidbody>();
        // A hit on something without a Rigidbody still sticks, but it pushes nothing and deals no
        // damage.
        if (!m_rigidbody)
            return;

        if (collision.collider.CompareTag("Rigidbodys"))
        {
            Player_4v4 player = collision.transform.root.GetComponent<Player_4v4>();

            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                return;

            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;

            DamageForce_4v4 damageInfo;
            damageInfo.AttackObjType = E_AttackObjType.e_Bullet;
            damageInfo.playerid = m_Playerid;
            damageInfo.weaponType = m_HotWeaponType;
            damageInfo.damage = m_BulletAtk;
            damageInfo.ForceDir = transform.forward;
            damageInfo.index = index;
            damageInfo.ForceSize = m_TakedamageForceSize;

            player.m_healthHandle.PlayerSendTakeDamage(damageInfo, true);
        }
       
    }
}
