/*
 * Shared behaviour for pickup weapons, with AttackType left to subclasses. A free weapon advances
 * a despawn timer every half second. On the server, it requests a network destroy when the timer
 * runs out or it falls to y = -100. Touching a player body picks it up, through a server request
 * when logged in or locally via InPlayerHand. DropDown and ThrowWeapon release it, and a throw
 * restores collision with the thrower one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void PickUpWeaponHandler(WeaponBase wp);

public abstract class WeaponBase : MonoBehaviour
{
    public string m_WeaponName = string.Empty;
    public int m_WeaponAtkForce = 10;
    public float m_AttackRate = 2f;
    public float m_DestroyTime_cd = 20;
    public int m_Ammo = 10;
    public bool m_NeedFollowMouse = true;
    public float m_ExitCollisoinTime = 0.5f;
    public float m_ExitCollisoinTimer = 1f;
    public float m_SharkeSize = 5;
    public float m_SharkTime = 0.3f;
    [HideInInspector]
    public long m_uuid = 0;
    public E_WeaponType m_WeaponType;
    public bool m_InfinityAmmo = false;
    public float m_weaponRecoil;
    public float m_weaponRecoilToBody;
    public bool m_CanSniper = false;
    [HideInInspector]
    public bool m_IsPlayerHand = false;
    [HideInInspector]
    public Rigidbody m_thisWeaponRigidbody;
    [HideInInspector]
    public float m__DestroyTimer = 0f;
    [HideInInspector]
    public BehaviorControl m_behaviorControl = null;
    [HideInInspector]
    public CapsuleCollider m_collider;
    [HideInInspector]
    public NetworkSyncObject m_NetworkSyncObject;
    [HideInInspector]
    public SphereCollider m_colliderInGrond;
    Transform m_AimBase;
    /// <summary>
    /// Time since the last despawn check, which runs about every half second instead of every
    /// frame.
    /// </summary>
    float mupdatetime = 0f;
    internal bool m_startdestroy = false;

    public virtual void Start()
    {
        m_collider = GetComponent<CapsuleCollider>();
        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        m_thisWeaponRigidbody = GetComponent<Rigidbody>();
        m_colliderInGrond = GetComponent<SphereCollider>();
    }

    /// <summary>
    /// OnEnable runs before Start, so it fetches the sync object and rigidbody itself before Rote
    /// uses them.
    /// </summary>
    private void OnEnable()
    {
        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        m_thisWeaponRigidbody = GetComponent<Rigidbody>();
        Rote();
    }
    public virtual void Update()
    {
        mupdatetime += Time.deltaTime;
        if (mupdatetime > 0.5f)
        {
            updateAndDestroy(mupdatetime);
            mupdatetime = 0f;
        }
    }


    /// <summary>
    /// Example: with m_DestroyTime_cd at 20, a weapon left on the ground reaches the limit after
    /// about 40 checks and has m_startdestroy set. On the server, a destroy request is then sent on
    /// every later check until the object is gone.
    /// </summary>
    public void updateAndDestroy(float t)
    {
        if (m_IsPlayerHand)
        {
            m__DestroyTimer = 0;
            return;
        }
        m__DestroyTimer += t;
        if (m__DestroyTimer >= m_DestroyTime_cd)
        {
            m_startdestroy = true;
            if (CommonConstants.isServer)
            {
                pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_uuid, 0f);
            }
        }
        if (!CommonConstants.isServer)
        {
            return;
        }
        if (transform.position.y <= -100)
        {
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_uuid, 0f);
            return;
        }
    }

    /// <summary>
    /// Ignores players who cannot control, already hold a weapon, are dead or may not pick up, and
    /// ignores weapons that are already held. When logged in, only a pickup request with the uuid
    /// is sent and nothing is attached here. Otherwise the weapon is attached at once.
    /// </summary>
    public void PickUpWeapon(Collider other)
    {
        player _player = other.transform.root.GetComponent<player>();
        if (!_player.canControl())
        {
            return;
        }
        BehaviorControl _behaviorControl = _player.m_BehaviorControl;
        C_Movement _Movement = _player.m_Movement;
        m_AimBase = _player.m_AimBase;
        if (_behaviorControl.m_weapon || _Movement.m_state == State.death || m_IsPlayerHand || !_behaviorControl.m_canPickUpWeapon) { return; }
        if (clientMsgLogin.getMe().m_islogin_pclient)
        {
            pClientMsgPlayerPickUpWeapon.getMe().SendPickUpWeaponToPServer(m_uuid, _player.m_playid);
        }
        else
        {
            InPlayerHand(_behaviorControl);
            _behaviorControl.PickUpWeapon(this);
        }
    }


    /// <summary>
    /// Marks the weapon as held and stops collisions with the holder's body parts. It also disables
    /// network syncing, removes drag and makes the ground sphere a trigger so it no longer collides
    /// physically. Missing components are fetched first because this can run before Start.
    /// </summary>
    public void InPlayerHand(BehaviorControl behaviorControl)
    {
        m_IsPlayerHand = true;
        m_behaviorControl = behaviorControl;
        if (behaviorControl.m_player == null)
        {
            behaviorControl.m_player = behaviorControl.GetComponent<player>();
        }
        IgnoreCollision(behaviorControl.m_player, true);
        if (m_NetworkSyncObject == null)
        {
            m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        }
        m_NetworkSyncObject.enabled = false;
        if (m_thisWeaponRigidbody == null)
        {
            m_thisWeaponRigidbody = GetComponent<Rigidbody>();
        }
        m_thisWeaponRigidbody.drag = 0;
        if (m_colliderInGrond == null)
        {
            m_colliderInGrond = GetComponent<SphereCollider>();
        }
        m_colliderInGrond.isTrigger = true;
    }
    // Ignore or listen Collision with PlayerRigBody when menu weapon on players's hand
    public void IgnoreCollision(player _player, bool flag)
    {
        PlayerRigidBodyMgr _PlayerRigidBodyMgr = _player.m_PlayerRigidBodyMgr;
        for (int i = 0; i < _PlayerRigidBodyMgr.m_AllRigidBodies.Length; i++)
        {
            // Pairs the weapon's capsule collider with the collider on each of the player's body
            // rigidbodies. A flag of true disables those contacts and false restores them.
            Collider otherCollider = _PlayerRigidBodyMgr.m_AllRigidBodies[i].GetComponent<Collider>();
            if (m_collider == null)
            {
                m_collider = GetComponent<CapsuleCollider>();
            }
            Physics.IgnoreCollision(m_collider, otherCollider, flag);
        }
    }

    /// <summary>
    /// Removes any joint to the hand, makes the weapon a falling physics body again and resumes
    /// syncing. Both colliders are disabled here, while ThrowWeapon leaves them as they are.
    /// </summary>
    public void DropDown()
    {
        if (m_NetworkSyncObject == null)
        {
            m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        }
        ConfigurableJoint _ConfigurableJointTemp = GetComponent<ConfigurableJoint>();
        if (_ConfigurableJointTemp)
        {
            Destroy(_ConfigurableJointTemp);
        }
        m_thisWeaponRigidbody.isKinematic = false;
        m_thisWeaponRigidbody.useGravity = true;
        m_collider.enabled = false;
        m_colliderInGrond.enabled = false;
        m_behaviorControl = null;
        m_IsPlayerHand = false;
        m_NetworkSyncObject.enabled = true;
    }

    /// <summary>
    /// DestroyImmediate removes the joint at once, so the throw force acts on a free body. If no
    /// holder is recorded, the weapon is only marked as not held. On clients the body becomes
    /// kinematic, so the force has no effect there.
    /// </summary>
    public virtual void ThrowWeapon(Vector3 vector, float Speed)
    {
        if (m_NetworkSyncObject == null)
        {
            m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        }
        ConfigurableJoint _ConfigurableJointTemp = GetComponent<ConfigurableJoint>();
        if (_ConfigurableJointTemp)
        {
            DestroyImmediate(_ConfigurableJointTemp);
        }

        m_IsPlayerHand = false;
        if (m_behaviorControl == null)
        {
            return;
        }
        player _player = m_behaviorControl.m_player;
        m_behaviorControl = null;
        m_NetworkSyncObject.enabled = true;
        if (!CommonConstants.isServer)
        {
            m_thisWeaponRigidbody.isKinematic = true;
        }
        StartCoroutine(ResetWeapon(_player, vector, Speed));
    }

    IEnumerator ResetWeapon(player _player, Vector3 vector, float Speed)
    {
        m_thisWeaponRigidbody.AddForce(vector * Speed, ForceMode.VelocityChange);
        yield return new WaitForSeconds(1.0f);
        // If the same player picked the weapon up again within the second, collisions stay
        // ignored. Otherwise they are restored, and the trigger state follows whether the weapon
        // is held.
        if (m_IsPlayerHand && m_behaviorControl.m_player == _player)
        {
            yield break;
        }
        IgnoreCollision(_player, false);
        m_colliderInGrond.isTrigger = m_IsPlayerHand;
    }

    /// <summary>
    /// Gives a free weapon drag 3 and a spin about world up plus its own forward axis, with
    /// maxAngularVelocity raised to 100.
    /// </summary>
    public void Rote()
    {
        if (m_NetworkSyncObject == null)
        {
            m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        }
        m_thisWeaponRigidbody.drag = 3;
        m_thisWeaponRigidbody.maxAngularVelocity = 100;
        m_thisWeaponRigidbody.AddTorque(Vector3.up * 4, ForceMode.VelocityChange);
        m_thisWeaponRigidbody.AddTorque(transform.forward, ForceMode.VelocityChange);
        m_NetworkSyncObject.enabled = true;
    }

    /// <summary>
    /// Every collision resets m_ExitCollisoinTimer. Only body parts tagged Rigidbodys attempt a
    /// pickup.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Rigidbodys"))
        {
            PickUpWeapon(collision.collider);
        }
        m_ExitCollisoinTimer = 0;
    }

    public void OnDestroy()
    {
        WeaponMgr.getMe().deleteWeapon(this);
    }

    /// <summary>
    /// m_NeedFollowMouse is false while touching anything. Leaving any single contact sets it true
    /// again, even if other contacts remain.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        m_NeedFollowMouse = false;
    }

    private void OnCollisionExit(Collision collision)
    {
        m_NeedFollowMouse = true;
    }

    public abstract void AttackType(Vector3 vec);
}
