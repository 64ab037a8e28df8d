using UnityEngine;

public class HotWeapon_4v4 : WeaponBase_4v4
{
    public float m_Spread = 1f;
    public ShootAngle[] m_MissileOuter;
    public float m_ForceShoot = 8000;           // Initial force to push it forward with
    public GameObject m_Missile;
    public GameObject m_Shell;              // Optional shell for when the gun fires.
    public Transform m_ShellOuter;          // Where the shells come out of.
    public GameObject m_Muzzle;             // Optional muzzle flash.
    public Transform m_MuzzleOuter;
    public int m_NumBullet = 1;             // Optional number of bullets per "shot"
    public float m_ShellLifeTime = 4f;          //Shell life time 
    public int m_ShellOutForce = 300;           //Shell's force
    public float m_MuzzleLifeTime = 2f;         //Muzzle  Fire Life time
    public float m_ReloadingAmmoTime = 1;
    [HideInInspector]
    public SoundEffet m_soundEffet;

    public void Start()
    {
        m_soundEffet = this.GetComponent<SoundEffet>();
    }
    public GameObject NewBallet(E_WeaponType _HotWeaponType, Vector3 vec, Quaternion quaternion, Vector3 direction,int playerid,int bulletatk,float speed,int uuid)
    {
        vec = new Vector3(vec.x, vec.y, 0f);
        GameObject m_CurBallet = (GameObject)GameObject.Instantiate(m_Missile, vec, quaternion);
        BulletBase_4v4 bulletAtk = m_CurBallet.GetComponent<BulletBase_4v4>();
        bulletAtk.m_HotWeaponType = _HotWeaponType;
        bulletAtk.m_Playerid = playerid;
        bulletAtk.m_BulletAtk = bulletatk;
        bulletAtk.m_Speed = speed;
        bulletAtk.m_direction = direction;
        bulletAtk.IgnoreCollision();
        NetworkSyncObject_4v4 uuidobj = m_CurBallet.FetchComponent<NetworkSyncObject_4v4>();
        uuidobj.InitNetworkIndex(uuid);
        uuidobj.Init();
        return m_CurBallet; 
    }

    public override void AttackType(Vector3 vec)
    {

    }

}
