/*
 * Extending staff weapon. AttackType spends ammo, refilling it to 10 first when ammo is infinite,
 * then punches the wielder's limbs through the behavior control for the chosen curve mode. After
 * m_bodyDelayTime it adds body recoil and plays a sound. Mode_1 also sets IsBo on the child
 * GoldHoopAttack, which makes the staff extend. While IsBo is set, the first collision within 45
 * degrees of the staff's forward clears it so the staff retracts. That hit pushes the hit
 * rigidbody away, or pushes the wielder back when the hit object has no rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldHoop : ColdWeapon
{
    /// <summary>
    /// Chooses which limbs SwordAttack punches; values other than Mode_1 and Mode_2 punch nothing.
    /// </summary>
    public CurveMode m_CurveMode;
    private GoldHoopAttack goldHoopAttack;
    /// <summary>
    /// Mode_1 punch strengths for the right arm chain, passed to DoPunch as the magnitude.
    /// </summary>
    public float m_rightArm_Model_1 = 1.5f;
    public float m_rightElbow_Model_1 = 2f;
    public float m_rightHand_Model_1 = 2.5f;
    /// <summary>
    /// Mode_2 strengths, which also drive the weapon and torso bodies.
    /// </summary>
    public float m_weapon_Model_2 = 5f;
    public float m_torse_Model_2 = 5f;
    public float m_rightArm_Model_2 = 5f;
    public float m_rightElbow_Model_2 = 5f;
    public float m_rightHand_Model_2 = 5f;

    /// <summary>
    /// Seconds between the start of the swing and BodyRecoil's recoil and sound.
    /// </summary>
    public float m_bodyDelayTime = 0.28f;

    public override void Start()
    {
        base.Start();
        // The GoldHoopAttack must sit on the first child; both Mode_1 and OnCollisionEnter use
        // this cached reference.
        goldHoopAttack = transform.GetChild(0).GetComponent<GoldHoopAttack>();
    }

    public override void AttackType(Vector3 vec)
    {
        // Infinite ammo refills to 10 before the check, so the count never runs out.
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
        // Mode_1 moves only the right arm chain and starts the staff extension. Mode_2 also swings
        // the weapon and torso with the weapon curve but does not extend the staff.
        switch (m_CurveMode)
        {
            case CurveMode.Mode_1:
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightArm, m_rightArm_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_rightelbow, m_rightElbow_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));
                StartCoroutine(m_behaviorControl.DoPunch(m_behaviorControl.m_righthand, m_rightHand_Model_1, m_behaviorControl.m_punchTime, m_behaviorControl.m_punchcurve, vec));

                goldHoopAttack.IsBo = true;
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

    IEnumerator BodyRecoil(Vector3 vec)
    {
        yield return new WaitForSeconds(m_bodyDelayTime);

        // The behavior control may be gone once the delay ends, and then the recoil and sound are
        // skipped.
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

    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        // The base collision handling always runs; the knockback applies only while the staff is
        // extending.
        if (!goldHoopAttack.IsBo) return;

        float a = Judge(collision.gameObject.transform.position);

        // Vector3.Angle is never negative, so this keeps hits within 45 degrees of the staff's
        // forward. Example: a target straight ahead gives 0 and passes, and one off to the side
        // gives 90 and is ignored.
        if (a > 45 || a < -45) return;

        Rigidbody m_rigid = collision.gameObject.GetComponent<Rigidbody>(); 

        // Clearing the flag makes GoldHoopAttack start shortening on its next Update, and later
        // collisions in the same thrust do nothing.
        goldHoopAttack.IsBo = false;

        if (!m_rigid)
        {
            // Hitting something without a rigidbody pushes the wielder's own bodies along the
            // staff's back direction instead.
            WeaponAttack(-transform.forward);
            return;
        }
            
        // VelocityChange adds 10 × 5 = 50 units per second along the staff's forward to the hit
        // body, whatever its mass.
        m_rigid.AddForce(transform.forward * 10f * 5f, ForceMode.VelocityChange);
    }


    /// <summary>
    /// Angle in degrees, from 0 to 180, between the staff's forward and the direction to OtherPos.
    /// </summary>
    float Judge(Vector3 OtherPos)
    {
        Vector3 Pos = OtherPos - transform.position;
        float Angle = Vector3.Angle(Pos, transform.forward);
        return Angle;
    }


    /// <summary>
    /// Applies vect × m_weaponRecoilToBody as an acceleration to every rigidbody of the wielder, so
    /// the whole ragdoll moves equally regardless of limb mass.
    /// </summary>
    public void WeaponAttack(Vector3 vect)
    {
        Rigidbody[] m_rigids = m_player.m_JointAnimationMgr.m_rigids;

        for (int i = 0; i < m_rigids.Length; i++)
        {
            m_rigids[i].AddForce((vect * m_weaponRecoilToBody), ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Same push as WeaponAttack at 30% strength.
    /// </summary>
    public void WeaponAddForce(Vector3 vect)
    {
        Rigidbody[] m_rigids = m_player.m_JointAnimationMgr.m_rigids;
        Rigidbody m_righthand = m_player.m_JointAnimationMgr.m_righthand;

        for (int i = 0; i < m_rigids.Length; i++)
        {
            m_rigids[i].AddForce((vect * m_weaponRecoilToBody * 0.3f), ForceMode.Acceleration);
        }
    }
}
