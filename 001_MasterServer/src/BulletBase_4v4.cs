/*
 * Shared base for projectiles: it caches the rigidbody, destroys itself after m_Lifetime, and on
 * destruction broadcasts a hit effect from the server and, if explosive, damages and pushes
 * everything in range. Subclasses supply Fly and OnCollisionEnter. The effect is sent only while
 * m_Effect is still set, so a timer clearing it just before the lifetime runs out, or a subclass
 * clearing it on a hit, suppresses the broadcast.
 */
using UnityEngine;

public abstract class BulletBase_4v4 : MonoBehaviour
{
    public float m_Lifetime = 2;
    public float m_SpeedMax = 200;
    public float m_SpeedMult = 10;
    public bool m_Explosive = false;
    public float m_ExplosionRadius = 20f;
    public float m_ExplosionForce = 1000.0f;
    public GameObject m_Effect;
    public float m_EffectDestroyTime = 3;
    [HideInInspector]
    public int m_uuid = 0;
    public string[] m_IgnoreTag;
    public bool m_IsColliderSelfWeapon = false;
    public bool m_IsDamageSelfPlayer = true;
    public float m_TakedamageForceSize = 10f;
    [HideInInspector]
    public int m_Playerid = -1;
    [HideInInspector]
    public E_WeaponType m_HotWeaponType;
    [HideInInspector]
    public Vector3 m_direction;
    [HideInInspector]
    public int m_BulletAtk;
    [HideInInspector]
    public float m_Speed = 100;
    [HideInInspector]
    public NetworkSyncObject_4v4 m_NetworkSyncObject;
    [HideInInspector]
    public Rigidbody m_rigid;
    public virtual void Awake( )
    {
        m_rigid = GetComponent<Rigidbody>();
        // Clearing m_Effect 0.1 s before the lifetime ends means a bullet that simply expires
        // sends no effect, while one destroyed earlier still does.
        if(m_Effect != null)
            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() => 
           {
               m_Effect = null;

           }), m_Lifetime - 0.1f);
    }
    public virtual void Start()
    {
        m_NetworkSyncObject = GetComponent<NetworkSyncObject_4v4>();
        Destroy(base.gameObject, m_Lifetime);
    }

    public virtual void OnDestroy()
    {
        Active();
    }

    /// <summary>
    /// Only acts when m_IsColliderSelfWeapon is false, and returns if the owner, its current weapon
    /// or either collider is missing.
    /// </summary>
    public void IgnoreCollision()//忽略自身碰撞体
    {
        if (!m_IsColliderSelfWeapon)
        {
            Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(m_Playerid);
            if (!player)
                return;
            HotWeapon_4v4 hotweapon = (HotWeapon_4v4)player.m_BehaviorControl.GetCurWeapon();
            if (!hotweapon)
                return;
            Collider gunCollider = hotweapon.m_collider;
            if (gunCollider == null)
                return;
            Collider bulletCollider = GetComponent<Collider>();
            if (bulletCollider == null)
                return;
            Physics.IgnoreCollision(gunCollider, bulletCollider);
        }
    }
    //飞行逻辑
    public virtual void Fly()
    {

    }
    public virtual void OnCollisionEnter(Collision collision)
    {      
    }

    /// <summary>
    /// Runs from OnDestroy, so it fires however the bullet dies; the effect message is server-only,
    /// while the explosion runs wherever the bullet is destroyed.
    /// </summary>
    public void Active()
    {
        if (m_Effect != null)
        {
            if(CommonConstants.isServer)
                Mode4v4.M4v4ServerMsgCreateBulletEffect.getMe().SendCreateMsgToAllClient(m_HotWeaponType, m_Playerid, transform.position, transform.rotation, m_EffectDestroyTime);
        }
        if (m_Explosive)
        {
            ExplosionDamage();
        }
    }

    public bool DoDamageCheck(GameObject gob)
    {
        // Returns false if the object's tag matches any entry; an empty m_IgnoreTag lets every
        // object through.
        for (int i = 0; i < m_IgnoreTag.Length; i++)//碰到限制碰撞的不造成伤害
            if (m_IgnoreTag[i] == gob.tag)
                return false;
        return true;
    }
    private void ExplosionDamage()
    {
        // Each collider is handled separately, so a player with several tagged body parts in range
        // receives one damage message per part.
        foreach (Collider other in Physics.OverlapSphere(transform.position, m_ExplosionRadius))
        {

            if (!other)
                continue;

            if (DoDamageCheck(other.gameObject))
            {
                if (other.CompareTag("Rigidbodys"))
                {
                    Player_4v4 player = other.transform.root.GetComponent<Player_4v4>();

                    // This continue also skips the explosion force for the owner's own parts.
                    if (m_Playerid == player.m_playid && !m_IsDamageSelfPlayer)
                        continue;

                    int index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;

                    DamageForce_4v4 damageforce;
                    damageforce.AttackObjType = E_AttackObjType.e_HotWeapon;
                    damageforce.playerid = m_Playerid;
                    damageforce.weaponType = m_HotWeaponType;
                    damageforce.damage = m_BulletAtk;
                    damageforce.ForceDir = Vector3.zero;
                    damageforce.index = index;
                    damageforce.ForceSize = 0;
                    player.m_healthHandle.PlayerSendTakeDamage(damageforce, true);
                    
                }
                // Any rigidbody passing the tag check is pushed, with an upward modifier of 3.
                if (other.GetComponent<Rigidbody>())
                    other.GetComponent<Rigidbody>().AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius, 3.0f);
            }
        }
    }
}
