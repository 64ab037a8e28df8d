/*
 * Fires a gun in two steps. SendShootBullet spends one round, builds one BulletInfo per bullet in
 * the shot from the current muzzle outer and a random spread, and hands the list to the attack
 * message without spawning anything. ShootBullet takes such a list, resets the player's attack
 * state, plays shake, sound, muzzle and shell effects, and spawns one bullet per entry through
 * NewBallet. m_currentOuter persists between shots, so bullets rotate through m_MissileOuter
 * across calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class DirectGun_4v4 : HotWeapon_4v4
{
    /// <summary>
    /// Index of the next entry in m_MissileOuter to fire from. With three outers and one bullet per
    /// shot, successive bullets leave from outer 0, 1, 2, 0, and so on.
    /// </summary>
    int m_currentOuter = 0;

    public override void AttackType(Vector3 vec)
    {
        SendShootBullet(vec);
    }

    private void SendShootBullet(Vector3 vec)
    {
        // Any failed guard returns before ammo is spent, so an empty or misconfigured gun sends
        // nothing.
        if (!m_Missile)
            return;

        if (m_NumBullet <= 0)
            return;

        if (m_curAmmo <= 0)
            return;

        // Infinite ammo refills to 10 just before the decrement, so the count sits at 9 after
        // every shot and never reaches zero.
        if (m_InfinityAmmo)
            m_curAmmo = 10;

        // One round per trigger pull, however many bullets m_NumBullet puts in the shot.
        m_curAmmo--;

        Vector3 vct = this.transform.position;
        Quaternion qua = this.transform.rotation;
        ShootAngle angle = new ShootAngle();
        List<BulletInfo> list = new List<BulletInfo>();

        for (int i = 0; i < m_NumBullet; i++)
        {
            // Position and angle come from the current outer. The outer's rotation is later
            // replaced by the one computed from the jittered direction.
            if (m_MissileOuter.Length > 0)
            {
                qua = m_MissileOuter[m_currentOuter].m_rotation;
                vct = m_MissileOuter[m_currentOuter].m_position;
                angle = m_MissileOuter[m_currentOuter];
            }
            if (m_MissileOuter.Length > 0)
            {
                m_currentOuter++;
                if (m_currentOuter >= m_MissileOuter.Length)
                    m_currentOuter = 0;
            }

            BulletInfo tempbullet;

            // Each axis gets a random offset in [-m_Spread, m_Spread] / 100. With the default
            // spread of 1, the X and Y offsets stay within ±0.01.
            Vector3 rot = new Vector3(Random.Range(-m_Spread, m_Spread), Random.Range(-m_Spread, m_Spread), 0) / 100;

            Vector3 pos = angle.m_forword;

            float angle_x = Vector3.Angle(pos, Vector2.right);
            // Z is dropped from the outer's forward, and rot.z is 0, so every bullet direction
            // lies in the XY plane.
            Vector3 newdirecntion = new Vector3(pos.x, pos.y, 0) + rot;

            qua = Quaternion.LookRotation(newdirecntion);

            tempbullet.Missileposition = vct;
            tempbullet.Missilerotate = qua;
            tempbullet.Direction = newdirecntion;
            tempbullet.uuid = -1;
            list.Add(tempbullet);
        }
        // Only the description list is sent here. Bullets appear when ShootBullet runs with a
        // list.
        M4v4ClientMsgPlayerAttack.getMe().SendHotWeaponAttack(vec, list);
    }

    public void ShootBullet(Vector3 vec, List<BulletInfo> BulletInfoList)
    {
        m_behaviorControl.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        m_behaviorControl.m_player.m_PlayerAttack.m_Attack_CD_Count = 0;

        // Shake only when a ScreenShake_4v4 exists and this player is controllable. The strength
        // is m_SharkeSize × 0.1, so the default 5 gives 0.5, lasting m_SharkTime.
        if (Singleton<ScreenShake_4v4>.getMe() != null)
        {
            if (m_behaviorControl.m_player.canControl())
            {
                WeaponBase_4v4 wep = m_behaviorControl.GetCurWeapon();
                if (wep != null)
                    Singleton<CameraAI_4v4>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, vec, wep.m_SharkeSize * 0.1f, wep.m_SharkTime);

            }
        }

        if (m_soundEffet)
            m_soundEffet.PlaySound();

        if (m_Muzzle && m_MuzzleOuter != null)
        {
            // The flash is parented to m_MuzzleOuter so it follows the gun, and it is destroyed
            // after m_MuzzleLifeTime.
            GameObject muzzle = (GameObject)Instantiate(m_Muzzle, m_MuzzleOuter.position, m_MuzzleOuter.rotation);
            Destroy(muzzle, m_MuzzleLifeTime);
            muzzle.transform.parent = m_MuzzleOuter;
        }


        m_behaviorControl.WeaponAttack(vec);


        for (int i = 0; i < BulletInfoList.Count; i++)
        {
            BulletInfo binfo = BulletInfoList[i];

            if (m_Shell && m_ShellOuter)
            {

                Transform ShellOuter = m_ShellOuter;
                // One shell per bullet entry, with a random Z rotation of 0–359 degrees and a push
                // along the outer's forward if the shell has a Rigidbody.
                GameObject shell1 = (GameObject)Instantiate(m_Shell, ShellOuter.position, Quaternion.Euler(0, 0, (float)Random.Range(0, 360)));
                Destroy(shell1.gameObject, m_ShellLifeTime);
                if (shell1.GetComponent<Rigidbody>())
                    shell1.GetComponent<Rigidbody>().AddForce(ShellOuter.forward * m_ShellOutForce);

            }

            // NewBallet zeroes the Z of the spawn position and passes the entry's uuid on to the
            // bullet's network index.
            GameObject m_CurBallet = NewBallet(m_WeaponType, binfo.Missileposition, binfo.Missilerotate, binfo.Direction, m_behaviorControl.m_player.m_playid, m_WeaponAtkForce, m_ForceShoot, binfo.uuid);
        }



    }


}
