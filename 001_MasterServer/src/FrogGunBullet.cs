/*
 * A projectile that hops along the ground after its launch. Each physics step it is pushed left or
 * right and turns back when a short ray finds a non-trigger obstacle ahead. A downward ray finding
 * non-trigger ground makes it jump, and a 0.05 second timer blocks repeat jumps. On the server,
 * touching a player body or a boss sends a network destroy request instead of destroying locally.
 */
using UnityEngine;

public class FrogGunBullet : BulletBase
{
    //指定一个初速度
    public float m_FirstVelocity = 200f;
    public float m_walkForce = 20;
    public float m_Jumpforce = 20;
    bool canJump = true;

    /// <summary>
    /// Does not call the base Awake. It only fetches the Rigidbody and switches it to continuous
    /// collision detection.
    /// </summary>
    public override void Awake()
    {
        m_rigid = GetComponent<Rigidbody>();
        if (m_rigid)
        {
            m_rigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }
    }
    public override void Start()
    {
        base.Start();
        m_rigid.velocity = transform.forward * m_FirstVelocity;


    }

    public void FixedUpdate()
    {
        Fly();
        Raydetection();


    }

    public override void Fly()
    {

        //重新设置子弹朝向,指向移动方向
        if (m_rigid.velocity != Vector3.zero)
        {
            transform.forward = new Vector3(m_rigid.velocity.normalized.x, m_rigid.velocity.normalized.y, 0);
        }


        //判断前方是否是墙壁
        float ang = Vector3.Angle(Vector3.right, transform.forward);
        bool isHit = false;//是否碰撞
        RaycastHit hit;//raycast返回的信息
        hit = new RaycastHit();//raycast返回的信息实体化
        if (ang < 90 || ang > 270)
        {
            isHit = Physics.Raycast(transform.position, Vector3.right, out hit, 0.5f);
        }
        else if (ang > 90 && ang < 270)
        {
            isHit = Physics.Raycast(transform.position, Vector3.left, out hit, 0.5f);
        }
        if (isHit && !hit.collider.isTrigger)//判断前方是否有障碍物(墙壁)，如果有的话
        {
            transform.forward = -transform.forward;//朝向反方向
        }

        //添加向前的力
        ang = Vector3.Angle(Vector3.right, transform.forward);

        if (ang < 90 || ang > 270)
        {
            m_rigid.AddForce(Vector3.right * m_walkForce);
        }
        else if (ang > 90 && ang < 270)
        {
            m_rigid.AddForce(Vector3.left * m_walkForce);
        }
    }


    void Raydetection()
    {
        RaycastHit hit;
        //判断下方是否有地形
        bool isHit = Physics.Raycast(transform.position, Vector2.down, out hit, 0.5f);

        if (isHit && !hit.collider.isTrigger)
        {
            if (!canJump)
            {
                return;
            }
            // Velocity is zeroed before the upward force, so each hop starts from rest whatever
            // the falling speed was.
            m_rigid.velocity = Vector3.zero;

            m_rigid.AddForce(Vector3.up * m_Jumpforce, ForceMode.Acceleration);
            canJump = false;
            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(delegate
            {
                canJump = true;
            }), 0.05f, 1);
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        //碰到玩家或Boss的话就消失
        if (!CommonConstants.isServer)
        {
            return;
        }
        BossBase boss = collision.transform.GetComponent<BossBase>();
        if (collision.collider.CompareTag("Rigidbodys") || boss != null)
        {
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_NetworkSyncObject.m_Index, 0f);
        }


    }


}
