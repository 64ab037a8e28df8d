/*
 * Draws a continuous laser beam from a firing player's weapon muzzle and applies damage at a fixed
 * rate to whatever the beam touches first. Start finds the owning player, either through the room
 * manager when logged in or the first player in the scene, and reparents the beam to that weapon's
 * first muzzle. Each frame, ShootLaser casts two parallel rays, keeps the nearer hit, resizes the
 * line and glow to reach it, and deals damage on the tick.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class LaserBullet : BulletBase
{
    [HideInInspector] public LineRenderer m_lineRenderer;//线性渲染器  
    public Transform m_jiguangglow;
    public bool isHardStraight = false;//是否是陈空爆破器的特效（表现上二者有所区别）

    private float m_Width;
    private float m_updatetime = 5f;
    private float m_damageTimer = 0f;



    public override void Start()
    {
        base.Start();

        m_lineRenderer = GetComponentInChildren<LineRenderer>();
        m_Width = m_lineRenderer.startWidth;


        // If no player or no HotWeapon is found, the beam stays where it was spawned and is not
        // attached.
        player Icharacter = null;
        if (clientMsgLogin.getMe().m_islogin_pclient)
        {
            Icharacter = pClientRoomMgr.getMe().getPlayer(m_Playerid);
            
        }
        else
        {
            Icharacter = FindObjectOfType<player>();
        }
        if (!Icharacter)//找到本地玩家脚本
        {
            return;
        }

        HotWeapon hotWeaponCom = (HotWeapon)Icharacter.m_BehaviorControl.m_weapon;
        if (!hotWeaponCom)
        {
            return;
        }

        // Parenting keeps the beam at the muzzle's origin and orientation as the weapon moves, and
        // the beam fires along transform.forward.
        transform.parent = hotWeaponCom.m_MissileOuter[0].transform;
        transform.localPosition = Vector3.zero;
        transform.rotation = transform.parent.rotation;
    }

    void Update()
    {
        
        ShootLaser();
        m_jiguangglow.gameObject.SetActive(true);

    }

    /// <summary>
    /// 设置激光射击
    /// </summary>
    public void ShootLaser()
    {
        List<RaycastHit> raycastHitN = new List<RaycastHit>();//射线检测到的碰撞点
        // The two rays run along the beam's left and right edges, half the line width from the
        // centre, so a target touching either edge stops the beam.
        ShootRay(transform.position + transform.right * m_Width / 2, transform.forward, raycastHitN);
        ShootRay(transform.position - transform.right * m_Width / 2, transform.forward, raycastHitN);

        // When neither ray hits, the returned default hit has distance 10000 and no transform, so
        // the beam is drawn 10000 units long and the damage step returns early.
        RaycastHit raycastHit = MinDisRaycasthit(raycastHitN);//找到最近的碰撞点
             
        m_lineRenderer.SetPosition(0, this.transform.position);
        m_lineRenderer.SetPosition(1, this.transform.position + this.transform.forward * raycastHit.distance);
        m_jiguangglow.position = this.transform.position + this.transform.forward * raycastHit.distance;

     
        // The timer also grows while nothing is hit, so a target entering the beam after a pause
        // is damaged on its first frame.
        m_damageTimer += Time.deltaTime;
        if (!raycastHit.transform)//检测不到任何物体
        {
            return;
        }
        // With m_updatetime at 5, damage ticks at most once every 1/5 = 0.2 s.
        if (m_damageTimer < 1f / m_updatetime)
        {
            return;
        }
        m_damageTimer = 0f;
        //关于射击蜘蛛-------------------------
        if (raycastHit.transform.CompareTag("Rigidbodys"))//对人先检查（会相对比较频繁）
        {
            // A "Rigidbodys" hit must have a player on its root and a RigidBodyIndexHolder on the
            // hit part, which supplies the body index sent with the damage.
            player playerCom = raycastHit.transform.root.GetComponent<player>();
            int Index = raycastHit.transform.GetComponent<RigidBodyIndexHolder>().Index;
            playerCom.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, Index, m_TakedamageForceSize,isHardStraight);
        }

        //关于射击BOSS-------------------------
        BossBase bossCom = raycastHit.transform.GetComponent<BossBase>();
        if (bossCom)
        {
            bossCom.ReduceHp(m_BulletAtk);
        }

        //关于射击可破坏物体------------------
        ObjectHealth ohCom = raycastHit.transform.GetComponent<ObjectHealth>();
        if (ohCom)
        {
            ohCom.ReduceHp(m_BulletAtk);
        }



    }

    //返回射线碰撞点      
    public void ShootRay(Vector3 Position, Vector3 Direction, List<RaycastHit> raycastHitN)
    {
        Ray ray = new Ray(Position, Direction);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit, 100, 1 << 8 | 1 << 11, QueryTriggerInteraction.Ignore))
        {
            raycastHitN.Add(raycastHit);
        }
    }

    //找到最近的碰撞点
    public RaycastHit MinDisRaycasthit(List<RaycastHit> raycastHitN)
    {
        RaycastHit mindis = new RaycastHit();
        mindis.distance = 10000f;
        for (int i = 0; i < raycastHitN.Count; i++)
        {
            if (raycastHitN[i].distance < mindis.distance)
            {
                mindis = raycastHitN[i];
                    
            }
        }
        return mindis;
    }

   
}
