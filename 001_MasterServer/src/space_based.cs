/*
 * Orbital weapon that fires from Update rather than AttackType. While the player has control and
 * special attacks are allowed, an aim effect is attached to the first muzzle. A shot fires once
 * the muzzle stays within 20 degrees of the stored aim direction for m_AttackRate seconds. A
 * 1-second cooldown follows before the aim animation reopens. Logged-in clients route aim opening,
 * closing and firing through network message objects; otherwise the local methods run directly.
 */
using UnityEngine;

public class Space_based : HotWeapon {


    /// <summary>
    /// OpenAim instantiates this prefab into m_AimEffect, and a non-null m_AimEffect marks aiming
    /// as active.
    /// </summary>
    public Space_baseAim m_AimEffectPref;
    private Space_baseAim m_AimEffect;

    /// <summary>
    /// Reference direction for the charge; it is replaced whenever the muzzle turns more than 20
    /// degrees away.
    /// </summary>
    Vector3 aimdir;

    /// <summary>
    /// Charge time, copied from m_AttackRate in Start.
    /// </summary>
    private float m_AttackSpeed;
    /// <summary>
    /// Seconds the aim has been held steady.
    /// </summary>
    private float m_Attack_shoot_Count;
    /// <summary>
    /// Seconds elapsed in the cooldown after a shot.
    /// </summary>
    private float m_AttackCD_Count;

    /// <summary>
    /// True during the cooldown that follows a shot.
    /// </summary>
    bool m_isshoot;

    /// <summary>
    /// Empty on purpose: shots are fired by DetectionAttack.
    /// </summary>
    public override void AttackType(Vector3 vec)
    {

    }
    public override void Start()
    {
        base.Start();
        m_AttackSpeed = m_AttackRate;
        m_Attack_shoot_Count = m_AttackSpeed;
    }
    public override void Update()
    {
        base.Update();
        DetectionAimEffect();
        DetectionAttack();
    }
    /// <summary>
    /// Checks whichever input controller exists, giving the sliding-screen controller precedence;
    /// with neither present it returns true.
    /// </summary>
    public bool IsCanSHootAimEffect()
    {
        if (m_behaviorControl.m_player.m_mobileControl.mslidingSceenController != null)
        {
            SlidingSceenController temp_mslidingSceenController = m_behaviorControl.m_player.m_mobileControl.mslidingSceenController;
            if (!temp_mslidingSceenController.CanSpecialAttack())
            {
                return false;
            }
        }
        else if (m_behaviorControl.m_player.m_mobileControl.mkeyController != null)
        {
            KeyController temp_mkeyController = m_behaviorControl.m_player.m_mobileControl.mkeyController;
            if (!temp_mkeyController.CanSpecialAttack())
            {
                return false;
            }
        }

        return true;

    }
    /// <summary>
    /// Without a behavior control the aim is closed locally. Otherwise it opens or closes to match
    /// whether special attacks are allowed. Opening is skipped while an aim already exists, so it
    /// is spawned only once.
    /// </summary>
    private void DetectionAimEffect()
    {
        if (m_behaviorControl == null)
        {



            if (m_AimEffect != null)
            {
                CloseAim();

            }
            return;
        }

        if (m_behaviorControl.m_player == null)
        {
            return;
        }

        if (!m_behaviorControl.m_player.canControl())
        {
            return;
        }
        if (!IsCanSHootAimEffect())
        {
            if (m_AimEffect != null)
            {
                // On a logged-in client the close request goes through pClientMsgSpace_baseAim
                // instead of calling CloseAim directly.
                if (clientMsgLogin.getMe().m_islogin_pclient)
                {
                    pClientMsgSpace_baseAim.getMe().CloseAim();
                }
                else
                {
                    CloseAim();
                }

            }
        }
        else
        {
            if (m_AimEffect != null)
            {
                return;
            }
            if (clientMsgLogin.getMe().m_islogin_pclient)
            {
                pClientMsgSpace_baseAim.getMe().OpenAim();
            }
            else
            {
                OpenAim();
            }
        }


    }
    /// <summary>
    /// Replaces any existing aim and parents the new one to the first muzzle at its origin, facing
    /// the muzzle's forward; m_MissileOuter needs at least one entry.
    /// </summary>
    public void OpenAim()
    {
        if (m_AimEffect != null)
        {
            Destroy(m_AimEffect.gameObject);
        }
        m_AimEffect = Instantiate<Space_baseAim>(m_AimEffectPref);
        m_AimEffect.transform.parent = m_MissileOuter[0].transform;
        m_AimEffect.transform.localPosition = Vector3.zero;
        m_AimEffect.transform.rotation = Quaternion.LookRotation(m_MissileOuter[0].transform.forward);
    }
    public void CloseAim()
    {
        if (m_AimEffect == null)
        {
            return;

        }

        Destroy(m_AimEffect.gameObject);


    }


    private void DetectionAttack()
    {
        if (m_behaviorControl == null)
        {
            return;
        }

        if (m_behaviorControl.m_player == null)
        {
            return;
        }

        if (!m_behaviorControl.m_player.canControl())
        {
            return;
        }

        // With no aim effect, all charge and cooldown state resets, so the next aim starts from
        // zero.
        if (m_AimEffect == null)
        {
            m_Attack_shoot_Count = 0f;
            m_AttackCD_Count = 0f;
            m_isshoot = false;
            return;
        }


        // During the cooldown nothing charges; after more than 1 second the aim animation reopens.
        if (m_isshoot)
        {
            m_AttackCD_Count = m_AttackCD_Count + Time.deltaTime;
            if (m_AttackCD_Count > 1f)
            {
                m_isshoot = false;
                m_AttackCD_Count = 0f;
                m_AimEffect.OpenAnimation();

            }
            return;
        }

        // Example: turning 30 degrees away resets the charge, adopts the new direction and
        // restarts the aim animation, while drift under 20 degrees keeps charging.
        if (aimdir == Vector3.zero || Vector3.Angle(m_MissileOuter[0].m_forword, aimdir) > 20f)
        {
            m_Attack_shoot_Count = 0f;

            aimdir = m_MissileOuter[0].m_forword;
            m_AimEffect.ResetAnimation();
            return;
        }

        // Example: with m_AttackRate of 2, the muzzle must stay within the 20-degree window for 2
        // seconds before firing.
        m_Attack_shoot_Count = m_Attack_shoot_Count + Time.deltaTime;
        if (m_Attack_shoot_Count < m_AttackSpeed)
        {
            return;

        }
        if (!m_Missile)
        {
            return;
        }

        SendAttack();
    }

    /// <summary>
    /// Does nothing without ammo. Otherwise it resets the charge, starts the cooldown, closes the
    /// aim animation and fires at the aim effect's m_Aimpos.
    /// </summary>
    private void SendAttack()
    {
        if (m_Ammo <= 0)
        {
            return;
        }

        if (m_InfinityAmmo)
        {
            m_Ammo = 10;
        }

        m_Ammo--;


        m_Attack_shoot_Count = 0f;

        m_AttackCD_Count = 0f;
        m_isshoot = true;
        m_AimEffect.CloseAnimation();

        if (clientMsgLogin.getMe().m_islogin_pclient)
        {
            pClientMsgPlayerAttack.getMe().SendSpaceBasedWeaponAttack(m_AimEffect.m_Aimpos);
        }
        else
        {
            ShootLaser(m_AimEffect.m_Aimpos);
        }

    }



    /// <summary>
    /// Spawns the missile prefab at the target point with no rotation; the prefab must carry
    /// space_basedLaser, which receives the weapon type, owner id and attack force.
    /// </summary>
    public void ShootLaser(Vector3 vector)
    {


        GameObject bulletPerfab = Instantiate(m_Missile, vector, Quaternion.identity);
        space_basedLaser bulletbase = bulletPerfab.GetComponent<space_basedLaser>();

        bulletbase.m_HotWeaponType = m_WeaponType;

        bulletbase.m_Playerid = m_behaviorControl.m_player.m_playid;

        bulletbase.m_BulletAtk = m_WeaponAtkForce;
    }
}
