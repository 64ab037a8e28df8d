/*
 * Each attack spends one ammo, plays the sound, sends the aim vector to the root's
 * BehaviorControl_4v4, then calls DoBlik on the GHost_4v4 on this object with that control's
 * player.
 */
using UnityEngine;

public class BlinkDagger_4v4 : ColdWeapon_4v4
{
    [HideInInspector]
    public GHost_4v4 m_gHost;

    public override void Start()
    {
        base.Start();
        m_gHost = GetComponent<GHost_4v4>();
    }

    public override void AttackType(Vector3 vec)
    {
        // Infinite ammo refills the count to 10 on every attack, so the ammo check below always
        // passes.
        if (m_InfinityAmmo)
        {
            m_curAmmo = 10;
        }

        if (m_curAmmo > 0)
        {
            --m_curAmmo;

            if (m_soundEffet)
                m_soundEffet.PlaySound();
            if (!m_behaviorControl)
            {
                m_behaviorControl = transform.root.GetComponent<BehaviorControl_4v4>();
                if (!m_behaviorControl)
                    return;
            }
            
            m_behaviorControl.WeaponAttack(vec);
            m_gHost.DoBlik(m_behaviorControl.m_player);
        }
    }
}
