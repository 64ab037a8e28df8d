/*
 * Weapon object with its own spin and despawn timer. Enabling it spins its rigidbody. After
 * StartDestroyCount, the server counts up to m_DestroyTime_cd and from then on sends a destroy
 * message with m_uuid on every Update until the object is gone. Destroying it removes it from
 * WeaponMgr_4v4.
 */
using UnityEngine;

public class WeaponModel_4v4 : MonoBehaviour
{
    public E_WeaponType m_WeaponType;
    [HideInInspector]
    public int m_uuid;
    [HideInInspector]
    public CapsuleCollider m_collider;
    [HideInInspector]
    public SphereCollider m_colliderInGrond;

    [HideInInspector]
    public Rigidbody m_thisWeaponRigidbody;
    /// <summary>
    /// Set only by StartDestroyCount, and it gates the timer in Update.
    /// </summary>
    private bool m_canDestroy;
    [HideInInspector]
    public float m__DestroyTimer;
    public float m_DestroyTime_cd = 10.0f;



    public void Awake()
    {
        m_collider = this.GetComponent<CapsuleCollider>();
        this.m_colliderInGrond = this.GetComponent<SphereCollider>();
        m_thisWeaponRigidbody = this.GetComponent<Rigidbody>();
    }


    void OnEnable()
    {
        m_thisWeaponRigidbody = GetComponent<Rigidbody>();
        Rote();
    }

    public virtual void Update()
    {
        if (m_canDestroy)
            updateAndDestroy();
    }

    void OnDestroy()
    {
        Singleton<WeaponMgr_4v4>.getMe().DeleteWeapon(this, false);
    }

    public void Rote()
    {
          // Drag 3 slows the object's motion. A cap of 100 raises Unity's default angular limit so
          // the torque below is not clamped.
          m_thisWeaponRigidbody.drag = 3;
        m_thisWeaponRigidbody.maxAngularVelocity = 100;
        // Instant spin of 4 about world up plus 1 about the object's forward axis.
        m_thisWeaponRigidbody.AddTorque(Vector3.up * 4, ForceMode.VelocityChange);
        m_thisWeaponRigidbody.AddTorque(transform.forward, ForceMode.VelocityChange);
    }


    public void StartDestroyCount()
    {
        m_canDestroy = true;
        m__DestroyTimer = 0;
    }

    public void updateAndDestroy()
    {
        // Only the server counts, so clients never send the destroy message.
        if (!CommonConstants.isServer)
            return;

        m__DestroyTimer += Time.deltaTime;
        if (m__DestroyTimer < m_DestroyTime_cd)
            return;

        Mode4v4.M4v4ServerMsgNetObjDestroy.getMe().SendObjDestroyMsg(m_uuid);

    }

}
