/*
 * Melee weapon whose attack spends one ammo, plays its sound, triggers the holder's weapon attack
 * and then asks the sibling GHost component to blink that player. With infinite ammo the count is
 * refilled to 10 before each spend.
 */
using UnityEngine;

//幻影刀
public class BlinkDagger : ColdWeapon
{
    [HideInInspector]
    public GHost m_gHost;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        m_gHost = this.GetComponent<GHost>();
    }

    public override void AttackType(Vector3 vec)
    {
        if (m_InfinityAmmo)
        {
            m_Ammo = 10;
        }
        if (m_Ammo > 0)
        {
            m_Ammo--;

            if (m_soundEffet)
            {
                m_soundEffet.PlaySound();
            }

            if (!m_behaviorControl)
            {
                m_behaviorControl = base.transform.root.GetComponent<BehaviorControl>();
                // Without a BehaviorControl on the root, the attack stops here, but the ammo and
                // sound are already spent.
                if (!m_behaviorControl) return;
            }
            m_behaviorControl.WeaponAttack(vec);

            m_gHost.DoBlik(m_behaviorControl.m_player);
           
        }
    }

}
