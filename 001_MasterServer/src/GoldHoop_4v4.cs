/*
 * Melee weapon attack. AttackType spends one unit of m_Ammo, starts punch coroutines on the
 * holder's body parts chosen by m_CurveMode, and schedules a delayed recoil and sound. Mode_1 also
 * arms goldHoopAttack.IsBo. The next collision with an object within 45° of the weapon's forward
 * clears the flag and either launches that object forward or, if it has no Rigidbody, applies
 * recoil to the holder. Mode_2 never arms the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldHoop_4v4 : ColdWeapon_4v4
{
    public CurveMode m_CurveMode;
    /// <summary>
    /// Punch strengths per body part. The _Model_1 values are used with the punch curve in Mode_1,
    /// and the _Model_2 values with the weapon curve in Mode_2.
    /// </summary>
    public float m_rightArm_Model_1 = 1.5f;
    public float m_rightElbow_Model_1 = 2.0f;
    public float m_rightHand_Model_1 = 2.5f;
    public float m_weapon_Model_2 = 5.0f;
    public float m_torse_Model_2 = 5.0f;
    public float m_rightArm_Model_2 = 5.0f;
    public float m_rightElbow_Model_2 = 5.0f;
    public float m_rightHand_Model_2 = 5.0f;
	
	/// <summary>
	/// Wait before BodyRecoil applies body recoil and plays the sound (default 0.28).
	/// </summary>
	public float m_bodyDelayTime = 0.28f;

    GoldHoopAttack goldHoopAttack;

    public override void Start()
    {
        base.Start();
        // OnCollisionEnter and SwordAttack both dereference this, so a GoldHoopAttack must sit on
        // this object or a child.
        goldHoopAttack = this.GetComponentInChildren<GoldHoopAttack>();
    }

    public override void AttackType(Vector3 vec)
    {
        // Counts down m_Ammo itself. Infinite ammo resets it to 10 so the check below always
        // passes.
        if (this.m_InfinityAmmo)
            this.m_Ammo = 10;

        if (this.m_Ammo > 0)
        {
            m_Ammo--;

            SwordAttack(m_CurveMode, vec);

            StartCoroutine(BodyRecoil(vec));
        }
        
    }

    private void SwordAttack(CurveMode m_CurveMode, Vector3 vec)
    {
        switch (m_CurveMode)
        {
            case CurveMode.Mode_1:

                // Arm, elbow and hand start together with the same time and curve but rising
                // strengths (1.5, 2.0 and 2.5 by default) toward vec.
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
                goldHoopAttack.IsBo = true;
                break;

            case CurveMode.Mode_2:

                // Mode_2 also drives the weapon's and torso's rigidbodies, using m_weaponCurve
                // instead of the punch curve.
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
        // The holder may be gone after the wait, and Unity's null check then stops the coroutine.
        if (!m_behaviorControl)
            yield break;
        m_behaviorControl.WeaponAttack(vec);
	
		if(m_soundEffet)
            m_soundEffet.PlaySound();
		
    }


    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        // Base collision handling always runs, and the forward launch happens only while a Mode_1
        // swing is armed.
        if (!goldHoopAttack.IsBo)
            return;
        float angle = Judge(collision.gameObject.transform.position);
        // Vector3.Angle is unsigned (0–180), so this lets through only objects within 45° of the
        // weapon's forward.
        if (angle > 45 || angle < -45)
            return;

        Rigidbody rigidbody = collision.gameObject.GetComponent<Rigidbody>();
        // Cleared before either branch, so one swing affects at most one hit.
        goldHoopAttack.IsBo = false;

        if(!rigidbody)
        {
            // A hit on something without a Rigidbody pushes the holder backward instead.
            WeaponAttack(-transform.forward);
            return;
        }

        // VelocityChange ignores mass, so any hit body gains 50 units of speed along the weapon's
        // forward.
        rigidbody.AddForce(this.transform.forward * 50, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Measures from the weapon's position to the other object's pivot, not to the contact point.
    /// </summary>
    private float Judge(Vector3 OtherPos)
    {
        Vector3 pos = OtherPos - this.transform.position;
        float angle = Vector3.Angle(pos, this.transform.forward);
        return angle;
    }


    /// <summary>
    /// Accelerates every joint rigidbody of the holder by vect × m_weaponRecoilToBody. With the
    /// base default of 0, nothing moves unless the value is set.
    /// </summary>
    public void WeaponAttack(Vector3 vect)
    {
        Rigidbody[] tras = m_player.m_JointAnimationMgr.m_rigids;
        for (int i = 0; i < tras.Length; i++)
        {
            tras[i].AddForce(vect * m_weaponRecoilToBody, ForceMode.Acceleration);

        }
    }

    /// <summary>
    /// Same push as WeaponAttack at 30% strength; a recoil of 10 becomes 3 per unit of vect.
    /// </summary>
    public void WeaponAddForce(Vector3 vect)
    {
        Rigidbody[] tras = m_player.m_JointAnimationMgr.m_rigids;
        Rigidbody m_hand = m_player.m_JointAnimationMgr.m_righthand;
        for (int i = 0; i < tras.Length; i++)
        {
            tras[i].AddForce(vect * m_weaponRecoilToBody * 0.3f, ForceMode.Acceleration);

        }
    }
}
