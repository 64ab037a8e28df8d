/*
 * Launches a bolt that accelerates in the XY plane until it first touches a non-bullet collider
 * and then sticks there. On that contact it gives up its own Rigidbody and follows an empty anchor
 * parented to the hit object. It then damages a boss, a destructible object or a player. If the
 * hit object has a Rigidbody, it keeps pushing that body forward every physics step.
 */
using UnityEngine;

public class Launcher1Bullet : BulletBase
{
    public BoxCollider m_collider;
    public Rigidbody m_rigidbody;
    public Transform followtrans;
    public float _FirstVelocity = 200f;//初速度


    public override void Start()
    {
        base.Start();

        m_collider = GetComponent<BoxCollider>();
        m_rigid.velocity = transform.forward * _FirstVelocity;


    }
    private void FixedUpdate()
    {
        // Free flight lasts only while the bolt still owns its Rigidbody and has not stuck. The
        // first Fly call replaces the launch velocity set in Start.
        if(!followtrans && !m_rigidbody && m_rigid)
        {

            Fly();
            return;
        }
        if (followtrans)
        {
            transform.position = followtrans.position;
        }
        if (m_rigidbody)
        {
            // The push size is forward.x or forward.y times m_Speed times fixedDeltaTime times
            // 100. For example, m_Speed 10 and a 0.02 s step give 20 along a unit forward axis.
            m_rigidbody.AddForce(new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0) * 100);
        }


    }

    public override void Fly()
    {
        // The velocity magnitude is m_Speed scaled by the step length, with z forced to 0. m_Speed
        // then rises by m_SpeedMult per second and can overshoot m_SpeedMax by up to one step's
        // increment.
        m_rigid.velocity = new Vector3(transform.forward.x * m_Speed * Time.fixedDeltaTime, transform.forward.y * m_Speed * Time.fixedDeltaTime, 0);
        if (m_Speed < m_SpeedMax)
        {

            m_Speed += m_SpeedMult * Time.fixedDeltaTime;
        }

    }


    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<BulletBase>())//如果是子弹的话则不触发粘连
        {
            return;
        }
        if (followtrans)
        {
            return;
        }
        // Removing the Rigidbody stops physics from moving the bolt, and the anchor placed at the
        // contact point takes over. The anchor moves with the hit object because it is parented to
        // it.
        Destroy(m_rigid);
        followtrans = new GameObject().transform;
        followtrans.position = transform.position;
        followtrans.SetParent(collision.transform);

        //关于射击BOSS-------------------------
        BossBase bossCom = collision.transform.GetComponent<BossBase>();
        if (bossCom)
        {
            bossCom.ReduceHp(m_BulletAtk);
        }

        //关于射击可破坏物体------------------
        ObjectHealth ohCom = collision.transform.GetComponent<ObjectHealth>();
        if (ohCom)
        {
            ohCom.ReduceHp(m_BulletAtk);
        }

        // Making the collider a trigger keeps the stuck bolt from raising any further collisions.
        m_collider.isTrigger = true;
        m_rigidbody = collision.gameObject.GetComponent<Rigidbody>();
        
           // Players are damaged only when the hit collider itself carries a Rigidbody. The owner
           // is skipped unless self-damage is allowed.
           if (!m_rigidbody)
            {
                return;
            }


        if (collision.collider.CompareTag("Rigidbodys"))
        {
            player player = collision.transform.root.GetComponent<player>();
            if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
            {
                return;
            }
            int index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
            player.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward,index, m_TakedamageForceSize,true);
        }

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The anchor is not a child of the bolt, so it has to be destroyed separately.
        if (followtrans)
        {
            Destroy(followtrans.gameObject);
        }
    }

}
