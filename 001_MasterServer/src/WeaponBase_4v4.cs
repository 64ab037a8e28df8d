/*
 * Base for held weapons. It holds tunables, copies m_Ammo into m_curAmmo and caches collider and
 * rigidbody on Awake, and leaves AttackType to subclasses. InPlayerHand records the holder's
 * behaviour control and stops the weapon's capsule collider from colliding with each rigidbody's
 * collider on that player.
 */
using UnityEngine;

public abstract class WeaponBase_4v4 : MonoBehaviour
{
    public E_WeaponType m_WeaponType;
    [HideInInspector]
    public int m_uuid = -1;

    public abstract void AttackType(Vector3 vec);
    public string m_WeaponName = string.Empty;
    public int m_WeaponAtkForce = 10;
    public float m_AttackRate = 2f;
    public bool m_InfinityAmmo;
    public int m_Ammo = 10;                     // Ammo to give to the gun on start because some guns will need less
    public float m_SharkeSize = 5f;
    public float m_SharkTime = 0.3f;
    public float m_weaponRecoil = 0f;

    public float m_weaponRecoilToBody = 0f;
    public bool m_CanSniper = false;

    [HideInInspector]
    public BehaviorControl_4v4 m_behaviorControl;
    public Rigidbody m_thisWeaponRigidbody;
    [HideInInspector]
    public CapsuleCollider m_collider;
    [HideInInspector]
    public int m_curAmmo;
   
	
	

    public virtual void Awake()
    {
        // m_curAmmo is the count subclasses spend, and m_Ammo stays as the starting value.
        m_curAmmo = m_Ammo;
        m_collider = this.GetComponent<CapsuleCollider>();
        m_thisWeaponRigidbody = this.GetComponent<Rigidbody>();
    }

    public void InPlayerHand(BehaviorControl_4v4 behaviorControl_4V4)
    {
        m_behaviorControl = behaviorControl_4V4;

        IgnoreCollision(m_behaviorControl, true);
    }

    public void IgnoreCollision(BehaviorControl_4v4 behavior, bool flag)
    {
        // Without a holder or player nothing is changed.
        if (behavior == null)
            return;
        if (behavior.m_player == null)
            return;
        // Fetched and stored on the player on first use.
        if (behavior.m_player.m_PlayerRigidBodyMgr == null)
        {
            behavior.m_player.m_PlayerRigidBodyMgr = behavior.m_player.GetComponent<PlayerRigidBodyMgr_4v4>() as PlayerRigidBodyMgr_4v4;
        }
        PlayerRigidBodyMgr_4v4 playerMgr = behavior.m_player.m_PlayerRigidBodyMgr;

        for (int i = 0; i < playerMgr.m_AllRigidBodies.Length; i++)
        {
            var tempColliderInPlayer = playerMgr.m_AllRigidBodies[i].GetComponent<Collider>();
            // Fetched here too in case this runs before Awake has cached it.
            if (m_collider == null)
            {
                m_collider = this.GetComponent<CapsuleCollider>();
            }

            // Pairwise setting: true ignores contacts with that collider, and false restores them.
            Physics.IgnoreCollision(m_collider, tempColliderInPlayer, flag);
        }

    }
    
}
