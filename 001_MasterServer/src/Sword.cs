/*
 * Sword weapon. AttackType spends ammo, starts a swing chosen by m_CurveMode and attackMode, and
 * starts the delayed BodyRecoil that pushes the wielder's body and plays the sound. Mode_1 with
 * Mode_One waits timer seconds before the forward punch while pulling the hand back along -vec.
 * Mode_1 with Mode_Two punches at once, clears M_IsSword on the behavior control and sets it again
 * after 0.4 + timer seconds. Mode_2 swings the weapon, torso and arm chain together on the weapon
 * curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sword : ColdWeapon
{
    public CurveMode m_CurveMode;
    Rigidbody rig;
    /// <summary>
    /// Picks the sub-pattern, and is read only inside Mode_1.
    /// </summary>
    public AttackMode attackMode;
    public float m_rightArm_Model_1 = 1.5f;
    public float m_rightElbow_Model_1 = 2f;
    public float m_rightHand_Model_1 = 2.5f;
    public float m_weapon_Model_2 = 5f;
    public float m_torse_Model_2 = 5f;
    public float m_rightArm_Model_2 = 5f;
    public float m_rightElbow_Model_2 = 5f;
    public float m_rightHand_Model_2 = 5f;

    public float m_bodyDelayTime = 0.28f;

    /// <summary>
    /// Mode_One's wind-up delay before the forward punch; it also lengthens Mode_Two's standby
    /// window.
    /// </summary>
    public float timer = 0.16f;
    /// <summary>
    /// Backswing strength, halved when passed to DoPunch.
    /// </summary>
    public float m_rightHand_Back = 1f;


    public override void Start()
    {
        base.Start();
        rig = GetComponent<Rigidbody>();
    }

    public override void  AttackType(Vector3 vec)
    {
        if (!m_player)
        {
            m_player = transform.root.GetComponent<player>();
        }
        if (m_InfinityAmmo)
        {
            m_Ammo = 10;
        }

        if (m_Ammo > 0)
        {
            m_Ammo--;

            SwordAttack(m_CurveMode, vec);
               StartCoroutine(BodyRecoil(vec));
        }
    }

    void SwordAttack(CurveMode m_CurveMode, Vector3 vec)
    {
        switch (m_CurveMode)
        {
            case CurveMode.Mode_1:
                switch (attackMode)
                {
                    case AttackMode.Mode_One:
                        StartCoroutine(WeaponAttack(vec, timer));
                        // The backswing pushes the hand opposite the attack direction while
                        // WeaponAttack waits, so the forward punch follows it.
                        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Back * 0.5f, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, -vec));
                        break;
                    case AttackMode.Mode_Two:
                        StartCoroutine(WeaponAttack(vec, 0));
                        // Example: with timer 0.16, M_IsSword is set again 0.56 s after the
                        // attack.
                        StartCoroutine(IEAttackStandby(0.4f + timer));
                        break;
                    default:
                        break;
                }

                break;
            case CurveMode.Mode_2:
                Rigidbody weapon_rigidbody = m_behaviorControl.m_weapon.GetComponent<Rigidbody>();
                Rigidbody torse_rigidbody = m_behaviorControl.m_torse.GetComponent<Rigidbody>();

                StartCoroutine(m_behaviorControl.DoPunch(weapon_rigidbody, m_weapon_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(torse_rigidbody, m_torse_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));

                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs m_bodyDelayTime after the swing starts and stops if the behavior control was removed
    /// meanwhile.
    /// </summary>
    IEnumerator BodyRecoil(Vector3 vec)
    {
        yield return new WaitForSeconds(m_bodyDelayTime);

        if (!m_behaviorControl)
        {
            yield break;
        }
        
        m_behaviorControl.WeaponAttack(vec);

        if (m_soundEffet)
        {
            m_soundEffet.PlaySound();
        }
    }

    /// <summary>
    /// Shared forward punch of the right arm chain after nowTimer seconds; in Mode_Two it clears
    /// M_IsSword first.
    /// </summary>
    IEnumerator WeaponAttack(Vector3 vec,float nowTimer)
    {
        yield return new WaitForSeconds(nowTimer);
        if (attackMode == AttackMode.Mode_Two)
        {
            m_behaviorControl.M_IsSword = false;
        }
        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
        
    }

    /// <summary>
    /// Sets M_IsSword back to true once the Mode_Two standby delay has passed.
    /// </summary>
    IEnumerator IEAttackStandby(float NowTimer)
    {
        yield return new WaitForSeconds(NowTimer);
        m_behaviorControl.M_IsSword = true;
    }
}
