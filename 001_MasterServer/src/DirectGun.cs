/*
 * Fires a hot weapon's volley in two stages. SendShootBullet spends one ammo per call and builds
 * one BulletInfo per bullet by cycling through the m_MissileOuter outlets and adding random
 * spread. When logged in as a pclient it sends that list through pClientMsgPlayerAttack; otherwise
 * it passes the list straight to ShootBullet. ShootBullet resets the player's attack state, shakes
 * the camera for a controllable player, plays sound, spawns muzzle and shell effects off the
 * server, and creates every bullet through NewBallet. m_currentOuter persists between calls, so
 * outlet rotation continues across volleys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DirectGun : HotWeapon
{
    /// <summary>
    /// Index of the next outlet in m_MissileOuter. It wraps to 0 at the array length and is kept
    /// between volleys.
    /// </summary>
    int m_currentOuter;

    public override void AttackType(Vector3 vec)
    {
        if (!CanShootBullet())
        {
            return;
        }
        SendShootBullet(vec);
    }

    void SendShootBullet(Vector3 vec)
    {
        if (!m_Missile)
        {
            return;
        }
        if (m_NumBullet <= 0)
        {
            return;
        }

        if (m_Ammo <= 0)
        {
            return;
        }

        // One ammo is spent per volley, not per bullet. With m_InfinityAmmo the count is reset to
        // 10 first, but only after the zero check above has passed.
        if (m_InfinityAmmo)
        {
            m_Ammo = 10;
        }
        m_Ammo--;

        Vector3 Missileposition = this.transform.position;
        Quaternion Missilerotate = this.transform.rotation;

        // With no outlets, bullets keep the weapon's own position, and their direction comes from
        // this default ShootAngle.
        ShootAngle m_ShootAngle = new ShootAngle();

        List<BulletInfo> BulletInfoList = new List<BulletInfo>();
        for (int a = 0; a < m_NumBullet; a++)
        {
            if (m_MissileOuter.Length > 0)
            {
                Missilerotate = m_MissileOuter[m_currentOuter].m_rotation;
                Missileposition = m_MissileOuter[m_currentOuter].m_position;
                m_ShootAngle = m_MissileOuter[m_currentOuter];
            }

            // Example: with 3 outlets and m_NumBullet 4, starting at index 0, the bullets use
            // outlets 0, 1, 2, 0, and the next volley starts at 1.
            if (m_MissileOuter.Length > 0)
            {
                m_currentOuter++;
                if (m_currentOuter >= m_MissileOuter.Length)
                {
                    m_currentOuter = 0;
                }
            }

            BulletInfo m_info;
            // Spread is m_Spread divided by 100 per axis. For example, m_Spread 5 gives offsets of
            // about -0.05 to 0.05 added to the outlet's forward in x and y only; z stays 0.
            Vector3 v = new Vector3(UnityEngine.Random.Range(-m_Spread, m_Spread), UnityEngine.Random.Range(-m_Spread, m_Spread), 0) / 100;

            Vector3 m_atkshootdir = m_ShootAngle.m_forword;

            float angle = UnityEngine.Vector3.Angle(m_atkshootdir, UnityEngine.Vector2.right);

            Vector3 dir = new Vector3(m_atkshootdir.x, m_atkshootdir.y, 0) + v;
            // The rotation is rebuilt from the spread direction, replacing the outlet rotation
            // read above.
            Missilerotate = Quaternion.LookRotation(dir);
            m_info.Missileposition = Missileposition;
            m_info.Missilerotate = Missilerotate;
            m_info.Direction = dir;
            m_info.uuid = -1;
            BulletInfoList.Add(m_info);
        }


        // On a pclient the volley only goes out as a message and nothing is spawned here;
        // otherwise it fires locally at once.
        if (clientMsgLogin.getMe().m_islogin_pclient)
        {
            pClientMsgPlayerAttack.getMe().SendHotWeaponAttack(vec, BulletInfoList);
        }
        else
        {
            ShootBullet(vec, BulletInfoList);
        }
    }

    public void ShootBullet(Vector3 vec, List<BulletInfo> BulletInfoList)
    {
        // Lets the player deal damage and zeroes the attack cooldown counter before any effects
        // run.
        m_behaviorControl.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        m_behaviorControl.m_player.m_PlayerAttack.m_Attack_CD_Count = 0;

        //摄像机弹出效果
        if (Singleton<ScreenShake>.getMe() != null && m_behaviorControl.m_player.canControl())
        {
            WeaponBase m_weapon = m_behaviorControl.m_weapon;

            if (m_weapon != null)
            {
                // Shake strength is a tenth of the held weapon's m_SharkeSize, directed by vec,
                // for m_SharkTime; a size of 5 gives 0.5.
                Singleton<CameraAI>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, vec, 0.1f * m_weapon.m_SharkeSize, m_weapon.m_SharkTime);
            }
        }

        //播放声音
        if (m_soundEffet)
        {
            m_soundEffet.PlaySound();
        }

        //创建枪口特效
        if (m_Muzzle && m_MuzzleOuter != null && !CommonConstants.isServer)
        {
            // The muzzle flash is parented to the outlet so it follows the barrel, and it is
            // destroyed after m_MuzzleLifeTime.
            GameObject Muzzle = (GameObject)Instantiate(m_Muzzle, m_MuzzleOuter.position, m_MuzzleOuter.rotation);
            Destroy(Muzzle, m_MuzzleLifeTime);
            Muzzle.transform.parent = m_MuzzleOuter;
        }
        m_behaviorControl.WeaponAttack(vec);

        //创建子弹
        for (int a = 0; a < BulletInfoList.Count; a++)
        {
            BulletInfo m_info = BulletInfoList[a];

            //创建弹壳
            if (m_Shell && m_ShellOuter && !CommonConstants.isServer)
            {
                Transform ShellOuter = m_ShellOuter;
                // One shell per bullet, spawned with a random z spin and pushed along the shell
                // outlet's forward when it has a Rigidbody.
                GameObject Shell = (GameObject)Instantiate(m_Shell, ShellOuter.position, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360)));
                Destroy(Shell.gameObject, m_ShellLifeTime);
                if (Shell.GetComponent<Rigidbody>())
                {
                    Shell.GetComponent<Rigidbody>().AddForce(ShellOuter.forward * m_ShellOutForce);
                }
            }
            // Each bullet carries the owning player's id and the uuid stored in its BulletInfo.
            GameObject Ballet = NewBallet(m_WeaponType,
                             m_info.Missileposition, m_info.Missilerotate,
                                            m_info.Direction, m_behaviorControl.m_player.m_playid,
                                            m_WeaponAtkForce, m_ForceShoot, m_info.uuid);

        }

    }
}
