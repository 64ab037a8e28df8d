/*
 * Melee weapon attack. AttackType spends one unit of m_curAmmo, picks a body motion by
 * m_CurveMode, and schedules a delayed recoil and sound. In Mode_1, attackMode chooses further.
 * Mode_One pulls the hand back at once and punches forward after timer. Mode_Two punches at once,
 * clearing m_behaviorControl.M_IsSword, and IEAttackStandby sets it again 0.4 + timer later.
 * Mode_2 drives weapon, torso, arm, elbow and hand together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sword_4v4 : ColdWeapon_4v4
{
    public CurveMode m_CurveMode;
    public float m_rightArm_Model_1 = 1.5f;
    public float m_rightElbow_Model_1 = 2.0f;
    public float m_rightHand_Model_1 = 2.5f;
    public float m_weapon_Model_2 = 5.0f;
    public float m_torse_Model_2 = 5.0f;
    public float m_rightArm_Model_2 = 5.0f;
    public float m_rightElbow_Model_2 = 5.0f;
    public float m_rightHand_Model_2 = 5.0f;
	
	public float m_bodyDelayTime = 0.28f;
    /// <summary>
    /// Delay before the Mode_One forward punch. It is also added to the Mode_Two standby wait,
    /// giving 0.56 by default.
    /// </summary>
    public float timer = 0.16f;
    /// <summary>
    /// Back-pull strength. It is halved when used, so the default gives 0.5.
    /// </summary>
    public float m_rightHand_Back = 1.0f;
   

    private Rigidbody rig;
    /// <summary>
    /// Consulted only in CurveMode.Mode_1. Mode_Three reaches the default branch, so no punch runs,
    /// though ammo is spent and recoil still fires.
    /// </summary>
    public AttackMode attackMode;
    

    public override void Start()
    {
        base.Start();
        rig = this.GetComponent<Rigidbody>();
    }

    public override void AttackType(Vector3 vec)
    {
        // m_curAmmo is the live count that the base Awake copies from m_Ammo.
        if (this.m_InfinityAmmo)
            this.m_curAmmo = 10;

        if (this.m_curAmmo > 0)
        {
            m_curAmmo--;

            SwordAttack(m_CurveMode,vec);

            StartCoroutine(BodyRecoil(vec));
        }

    }


    private void SwordAttack(CurveMode m_CurveMode, Vector3 vec)
    {
        switch (m_CurveMode)
        {
            case CurveMode.Mode_1:

                switch (attackMode)
                {
                    case AttackMode.Mode_One:
                        StartCoroutine(WeaponAttack(vec, timer));
                        // Pulls the hand in the opposite direction (-vec) while the forward punch
                        // waits out timer.
                        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Back * 0.5f, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, -vec));
                        break;

                    case AttackMode.Mode_Two:
                        StartCoroutine(WeaponAttack(vec, 0));
                        // Restores M_IsSword after 0.4 + timer, covering the punch just started.
                        StartCoroutine(IEAttackStandby(0.4f + timer));
                        break;

                    default:
                        break;
                }
                break;


                

            case CurveMode.Mode_2:

                // Same five-part motion as the Mode_2 branch in GoldHoop_4v4, using m_weaponCurve.
                Rigidbody mrigidbody1 = m_behaviorControl.m_weapon.GetComponent<Rigidbody>() as Rigidbody;
                Rigidbody mrigidbody2 = m_behaviorControl.m_torse.GetComponent<Rigidbody>() as Rigidbody;

                StartCoroutine(m_behaviorControl.DoPunch(mrigidbody1, m_weapon_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(mrigidbody2, m_torse_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_2, m_behaviorControl.m_punchTime, m_behaviorControl.m_weaponCurve, vec));

                break;

            default:
                break;
        }

    }
	private IEnumerator BodyRecoil(Vector3 vec)
    {
        yield return new WaitForSeconds(m_bodyDelayTime);
        // Stops if the holder was removed during the wait.
        if (!m_behaviorControl)
            yield break;
        m_behaviorControl.WeaponAttack(vec);
	
		if(m_soundEffet)
            m_soundEffet.PlaySound();
		
    }

    /// <summary>
    /// Runs the Mode_1 arm, elbow and hand punch after nowTimer, toward vec.
    /// </summary>
    private IEnumerator WeaponAttack(Vector3 vec,float nowTimer)
    {                
        yield return new WaitForSeconds(nowTimer);

        // Only Mode_Two clears the flag, and only IEAttackStandby sets it back.
        if (attackMode == AttackMode.Mode_Two)
            m_behaviorControl.M_IsSword = false;

        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
        StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
    }

    private IEnumerator IEAttackStandby(float NowTimer)
    {
        yield return new WaitForSeconds(NowTimer);

        m_behaviorControl.M_IsSword = true;
    }
}

/// <summary>
/// Sword_4v4 handles Mode_One and Mode_Two; Mode_Three has no branch there.
/// </summary>
public enum AttackMode
{
    Mode_One = 0,
    Mode_Two,
    Mode_Three
}
