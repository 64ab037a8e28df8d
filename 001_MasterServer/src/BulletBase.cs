/*
 * Base for projectile components. A bullet lives for m_Lifetime seconds, and whenever its object
 * is destroyed, by that timer or by other code, OnDestroy calls Active. Active spawns the hit
 * effect and, for explosive bullets, applies area damage. HotWeapon.NewBallet fills in the owner,
 * attack, speed and direction right after instantiating, so those values are in place before Start
 * runs. Explosion damage first deforms dynamic terrain through DynMeshCollider, then hits player
 * body parts, bosses and ObjectHealth objects in the radius, and pushes any Rigidbody found there.
 */
using UnityEngine;

public abstract class BulletBase : MonoBehaviour
{
    [HideInInspector]
    public int m_Playerid = -1;
    [HideInInspector]
    public Vector3 m_direction;
    [HideInInspector]
    public float m_Speed = 100;
    public float m_Lifetime = 2;
    public float m_SpeedMax = 200;
    public float m_SpeedMult = 10;
    [HideInInspector]
    public int m_BulletAtk;
    /// <summary>
    /// Sent along with the effect request, so whoever creates the effect knows which weapon fired.
    /// </summary>
    public E_WeaponType m_HotWeaponType;
    public long m_uuid;


    //爆炸
    public bool m_Explosive;
    public float m_ExplosionRadius =20;
    public float m_ExplosionForce =1000;
    //特效
    public GameObject m_Effect;
    public float m_EffectDestroyTime =3;

    /// <summary>
    /// Tags that DoDamageCheck excludes from explosion damage. An empty array excludes nothing.
    /// </summary>
    public string[] m_IgnoreTag;
    /// <summary>
    /// When false, the explosion skips body parts whose root player has an m_playid equal to
    /// m_Playerid.
    /// </summary>
    public bool m_IsDamageSelfPlayer = true;
    public float m_TakedamageForceSize = 10;
    /// <summary>
    /// When false, IgnoreCollision turns off collisions between this bullet and the owner's weapon
    /// collider, so a bullet spawned at the barrel does not hit its own gun.
    /// </summary>
    public bool m_IsColliderSelfWeapon ;
    [HideInInspector]
    public NetworkSyncObject m_NetworkSyncObject;

    protected Rigidbody m_rigid;

    public virtual void Awake()
    {
        m_rigid = GetComponent<Rigidbody>();

        if (m_Effect != null)
        {
            // Schedules clearing m_Effect after m_Lifetime - 0.1 seconds, which is 1.9 with the
            // default of 2. That is just before the Destroy set in Start, so a bullet that only
            // expires reaches Active with no effect, while one destroyed earlier still spawns it.
            TimerMgr.getMe().CreateTimer(() => { m_Effect = null; }, m_Lifetime - 0.1f, 1);
        }


        if (m_rigid)
        {
            // Continuous detection keeps fast bullets from passing through thin colliders between
            // physics steps.
            m_rigid.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }
    }



    public virtual void Start()
    {
        m_NetworkSyncObject = this.GetComponent<NetworkSyncObject>();

        // Destroying the object here triggers OnDestroy, and through it Active, at the end of the
        // lifetime.
        Destroy(gameObject, m_Lifetime);
    }

    public virtual void OnDestroy()
    {
        Active();
    }


    /// <summary>
    /// Finds the owner through pClientRoomMgr by m_Playerid and returns silently at the first
    /// missing link: player, weapon, weapon collider, or this bullet's own collider. m_Playerid
    /// must be set before this is called.
    /// </summary>
    public void IgnoreCollision()
    {
        if(!m_IsColliderSelfWeapon)
        {
            player player = pClientRoomMgr.getMe().getPlayer(m_Playerid);
            if (!player)
            {
                return;
            }

            HotWeapon weapon = (HotWeapon)player.m_BehaviorControl.m_weapon;
            if (!weapon)
            {
                return;
            }

            Collider colliderWeapon = weapon.m_collider;
            if (!colliderWeapon)
            {
                return;
            }

            Collider collider = GetComponent<Collider>();
            if (!collider)
            {
                return;
            }

            Physics.IgnoreCollision(colliderWeapon, collider, true);
        }
    }

    /// <summary>
    /// Empty hooks that subclasses override for movement and hit handling.
    /// </summary>
    public virtual void Fly()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {

        
    }

    public void Active()
    {
        if (m_Effect)
        {
            // A client logged in to the pserver, or the server itself, sends a create request with
            // the weapon type, pose and effect lifetime instead of instantiating. Only a client
            // that is not logged in creates the effect object locally and destroys it after
            // m_EffectDestroyTime.
            if (clientMsgLogin.getMe().m_islogin_pclient||(CommonConstants.isServer))//连接在pserver上则创建
            {
                pClientMsgCreateBulletEffect.getMe().SendCreateMsgToPserver(m_HotWeaponType, transform.position, transform.rotation, m_EffectDestroyTime);
            }else if (!clientMsgLogin.getMe().m_islogin_pclient)    //未连接在pserver上则本地创建
            {
                GameObject fireInstance = GameObject.Instantiate(m_Effect, transform.position, transform.rotation);
                Destroy(fireInstance, m_EffectDestroyTime);
            }
        }
        if (m_Explosive)
        {
            ExplosionDamage();
        }
    }

    /// <summary>
    /// Returns false as soon as the object's tag equals any entry of m_IgnoreTag, and true
    /// otherwise.
    /// </summary>
    public bool DoDamageCheck(GameObject gob)
    {
        for (int j = 0; j < m_IgnoreTag.Length; j++)
        {
            if (m_IgnoreTag[j] == gob.tag)
            {
                return false;
            }
        }
        return true;
    }

    //Do explosion damage到爆炸范围内未穿甲的地表（首先需要设定地表mesh收集器）上
    void ExplosionDamage()
    {
        // Terrain damage comes first. Every collider inside the sphere is then handled on its own,
        // so a player with several body-part colliders in range is damaged once per part.
        // Colliders whose tag DoDamageCheck rejects are skipped.
        DynMeshCollider.OnCollisionEnter_Explosive(this.transform.position,this.m_ExplosionRadius);

        //重物理对象有无受伤害，有rigidbodys,宝箱，boss（这3种应该够了吧，其实宝箱并非为物理对象，只是有碰撞体积）
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, m_ExplosionRadius);

        for (int x = 0; x < hitColliders.Length; x++)
        {
            Collider col = hitColliders[x];

            if (!col)
            {
                continue;
            }

            //获得rigbody身体的爆炸畜力
            if (!DoDamageCheck(col.gameObject))
            {
                continue;
            }

            // Colliders tagged Rigidbodys are player body parts. The player is read from the root
            // of the hierarchy, and the part index from RigidBodyIndexHolder.
            if (col.CompareTag("Rigidbodys"))
            {
                player player = col.transform.root.GetComponent<player>();

                if (m_Playerid == player.m_playid&&!m_IsDamageSelfPlayer)
                {
                    continue;
                }

                int Index = col.transform.GetComponent<RigidBodyIndexHolder>().Index;
                // Passes a zero direction and a zero force size, where ColdWeapon passes the aim
                // direction and m_TakedamageForceSize.
                player.m_healthHandle.PlayerSendTakeDamage(this.m_BulletAtk, gameObject, Vector3.zero, Index,0,true);
            }

            // These checks are not exclusive. A collider can be hit as a boss and as an
            // ObjectHealth, and still receive a force if it has a Rigidbody.
            BossBase bossBase = col.transform.GetComponent<BossBase>();
            if (bossBase)
            {
                bossBase.ReduceHp(this.m_BulletAtk);
            }

            ObjectHealth objectHealth = col.transform.GetComponent<ObjectHealth>();
            if (objectHealth)
            {
                objectHealth.ReduceHp(m_BulletAtk);
            }

            if (col.GetComponent<Rigidbody>())
            {
                // Force falls off over m_ExplosionRadius. The upwards modifier of 3.0 adds lift to
                // the push.
                col.GetComponent<Rigidbody>().AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius, 3.0f);
            }
        }
    }

    /// <summary>
    /// Static variant for explosions that have no bullet instance. It uses the same order of
    /// terrain, players, bosses, objects and force, but has no ignore-tag or self-damage check, so
    /// every body part in range, including the source's own, is hit. The gameObject argument is
    /// passed on as the damage source.
    /// </summary>
    public static void ExplosionDamageEX(Vector3 pos ,float r,int atk,GameObject gameObject, float _ExplosionForce)
    {
        DynMeshCollider.OnCollisionEnter_Explosive(pos, r);

        //重物理对象有无受伤害，有rigidbodys,宝箱，boss（这3种应该够了吧，其实宝箱并非为物理对象，只是有碰撞体积）
        Collider[] hitColliders = Physics.OverlapSphere(pos, r);

        for (int x = 0; x < hitColliders.Length; x++)
        {
            Collider col = hitColliders[x];

            if (!col)
            {
                continue;
            }

            //获得rigbody身体的爆炸畜力
            if (col.CompareTag("Rigidbodys"))
            {
                player player = col.transform.root.GetComponent<player>();

                int Index = col.transform.GetComponent<RigidBodyIndexHolder>().Index;
                player.m_healthHandle.PlayerSendTakeDamage(atk, gameObject, Vector3.zero, Index, 0, true);
            }

            BossBase bossBase = col.transform.GetComponent<BossBase>();
            if (bossBase)
            {
                bossBase.ReduceHp(atk);
            }

            ObjectHealth objectHealth = col.transform.GetComponent<ObjectHealth>();
            if (objectHealth)
            {
                objectHealth.ReduceHp(atk);
            }

            if (col.GetComponent<Rigidbody>())
            {
                col.GetComponent<Rigidbody>().AddExplosionForce(_ExplosionForce, pos, r, 3.0f);
            }
        }
    }
}
