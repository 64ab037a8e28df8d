/*
 * Firearm component that holds the tuning for bullets, shells and muzzle flash, and creates
 * bullets through NewBallet; AttackType is empty. NewBallet clones m_Missile, sets up its
 * BulletBase, and registers it for network sync under the given uuid.
 */
using UnityEngine;
/// <summary>
/// 热武器
/// </summary>
public class HotWeapon : WeaponBase
{
    public ShootAngle[] m_MissileOuter;
    public GameObject m_Missile;
    public float m_Spread = 1;     //子弹扩散率
    public float m_ForceShoot = 8000;
    public GameObject m_Shell;
    public Transform m_ShellOuter;
    public int m_NumBullet = 1;
    public float m_ShellLifeTime = 4;
    public int m_ShellOutForce = 300; //子弹弹出荷载

    public GameObject m_Muzzle;
    public Transform m_MuzzleOuter;
    public float m_MuzzleLifeTime = 2;

    public SoundEffet m_soundEffet;


    public virtual void Awake()
    {
    }

    public override  void Start()
    {
        base.Start();
        m_soundEffet = GetComponent<SoundEffet>();
    }
    public GameObject NewBallet(E_WeaponType _HotWeaponType, Vector3 vec, Quaternion quaternion, Vector3 direction, int playerid, int bulletatk, float speed,long uuid)
    {
        // Forces spawning onto the z = 0 plane; for example (3, 5, 2) becomes (3, 5, 0).
        vec = new Vector3(vec.x, vec.y, 0);
        GameObject GUN = GameObject.Instantiate(m_Missile, vec, quaternion);

        BulletBase missleGuidance = GUN.GetComponent<BulletBase>();

        missleGuidance.m_HotWeaponType = _HotWeaponType;

        missleGuidance.m_Playerid = playerid;
        missleGuidance.m_BulletAtk = bulletatk;
        missleGuidance.m_Speed = speed;
        missleGuidance.m_direction = direction;

        // Must follow the m_Playerid assignment, because IgnoreCollision looks up the owner by
        // that id.
        missleGuidance.IgnoreCollision();


        NetworkSyncObject networkSyncObject = GUN.FetchComponent<NetworkSyncObject>();
        // The network index is set from the uuid before Init is called.
        networkSyncObject.InitNetworkIndex(uuid);

        networkSyncObject.Init();

        return GUN;
    }

    public override void AttackType(Vector3 vec)
    {
        return;
    }

    /// <summary>
    /// Returns true only when m_behaviorControl is assigned.
    /// </summary>
    public bool CanShootBullet()
    {
        if (!m_behaviorControl)
        {
            return false;
        }
        return true;
    }
}
