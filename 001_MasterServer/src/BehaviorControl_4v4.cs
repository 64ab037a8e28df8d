/*
 * Drives a ragdoll fighter's attacks by adding forces to the limb rigidbodies that Init caches
 * from the Player_4v4 joint manager. EmptyAttack runs Punch, or PunchElongation when the skill
 * flag is on and the stretch components were found. Both start DoPunch coroutines, alternate arms
 * through m_punchLeft, and kick instead when the head is high. PickUpWeapon or SetCurWeapon puts a
 * weapon in the right hand and sets mfight to GUN or SWORD by weapon type. Update then keeps
 * pulling the hand to the aim target and refills empty guns through a reload coroutine that drives
 * an on-screen slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 攻击
/// </summary>
public class BehaviorControl_4v4 : MonoBehaviour
{
    //攻击属性使用的是PlayerAttack脚本
    public float m_KneeAttackFactor = 5f;
    /// <summary>
    /// These multipliers, like the knee one above, scale m_punchForce inside DoPunch; with the
    /// defaults, one step of a hand punch gets 1.5 × 100000 × fixed step × curve value.
    /// </summary>
    public float m_LegAttackFactor = 4f;
    public float m_HandAttackFactor = 1.5f;
    /// <summary>
    /// Seconds the punch curve takes to run from 0 to 1 in DoPunch.
    /// </summary>
    public float m_punchTime = 0.15f;
    public float m_punchForce = 100000;
    public float ThrowWeaponSpeed = 10;
    public float m_EmptyAtkHipdowmForce;
    //attack curve
    public AnimationCurve m_punchcurve;
    //防止左右手身体受损不均衡
    private bool m_punchLeft = false;

    public AnimationCurve m_weaponCurve;
    //hot weapon reloading Ammo time
    private float m_reloadingammo = 0f;
    /// <summary>
    /// Seconds elapsed in the running reload, set to zero when a reload starts and when it ends;
    /// the target duration m_reloadingammo is assigned in ResetAttackInfo and PickUpWeapon, from the
    /// gun's reload time.
    /// </summary>
    private float m_reloadingammocount = 0f;
    /// <summary>
    /// Handle of the running reload coroutine; while it is non-null, AutoReloadingWeaponAmmo will
    /// not start another reload.
    /// </summary>
    private Coroutine m_reloadingammocoroutine;

    //attack inspect vars
    private float m_punchCD = 0f;
    private float m_counter = 0f;
    [HideInInspector]
    public BehaviorEvent m_BehaviorbackEvent;
    [HideInInspector]
    public BehaviorEvent m_BehaviorForwardEvent;
    //mouse position
    [HideInInspector]
    public Vector3 m_hipScreenPosition;
    [HideInInspector]
    public Vector3 MousePosition;
    //arm，leg，hip，neck position
    [HideInInspector]
    public Vector3 lefthandScreenPosition;
    [HideInInspector]
    public Vector3 righthandScreenPosition;
    [HideInInspector]
    public Vector3 rightkneeScreenPosition;
    [HideInInspector]
    public Vector3 leftkneeScreenPosition;
    [HideInInspector]
    public Vector3 m_NeckScreenPosition;
    //base interface
    [HideInInspector]
    public Rigidbody m_Neck;
    [HideInInspector]
    public Rigidbody m_torse;
    [HideInInspector]
    public Rigidbody m_head;
    [HideInInspector]
    public Rigidbody m_hip;
    [HideInInspector]
    public Rigidbody m_lefthand;
    [HideInInspector]
    public Rigidbody m_righthand;
    [HideInInspector]
    public Rigidbody m_rightknee;
    [HideInInspector]
    public Rigidbody m_leftknee;
    [HideInInspector]
    public Rigidbody m_rightLeg;
    [HideInInspector]
    public Rigidbody m_leftLeg;
    [HideInInspector]
    public Rigidbody m_rightelbow;
    [HideInInspector]
    public Rigidbody m_leftelbow;
    [HideInInspector]
    public Rigidbody m_rightArm;
    [HideInInspector]
    public Rigidbody m_leftArm;
    [HideInInspector]
    public Rigidbody[] m_rigids;
    [HideInInspector]
    public Player_4v4 m_player;
    [HideInInspector]
    public Fight mfight;
  
    private Vector3 m_NeckPosition;
    private Vector3 m_hipPosition;
    //attack rightarms，leftarms position
    private Vector3 lefthandPosition;
    private Vector3 righthandPosition;
    //attack rightlegs, leftlegs position
    private Vector3 leftkneePosition;
    private Vector3 rightkneePosition;
    [HideInInspector]
    public Transform mAimBase;
    private Transform mAimTart;
    private SetRigidbodysPara m_SetRigidbodysPara;
    //pickup weapon
    [HideInInspector]
    public bool m_HasWeapon = false;
    private x_PunchForce[] mcollisionforground;
    private JointAnimationMgr_4v4 mjointAnimationMgr;
    private BodyDetect_4v4 mbodyDetect;//身体触地
    private StayStanding_4v4 mstanding;
    private C_Movement_4v4 mc_movement;
    private BalanceRotation_4v4 m_BalanceRotation;
    public WeaponBase_4v4 m_weapon;
    /// <summary>
    /// Shared by every DoPunch coroutine, so only one hit effect exists at a time; a new one can
    /// spawn only after the previous one is destroyed 0.5 s later.
    /// </summary>
    private GameObject m_AttackEffect;
    /// <summary>
    /// 手部伸长相关
    /// </summary>
    private LeftElbowElongation leftElbowElongation;
    private RightElbowElongation rightElbowElongation;
    private LeftKennElongation leftKennElongation;
    private RightKennElongation rightKennElongation;
    /// <summary>
    /// True only when Init found all four child objects named "3"; while the skill flag is on and
    /// this is false, EmptyAttack does nothing.
    /// </summary>
    private bool isElongation;
    /// <summary>
    /// Settings used by PunchElongation: the same strength as a normal hand punch but a longer 0.25
    /// s curve.
    /// </summary>
    private float m_HandAttackFactor_Elongation = 1.5f;
    private float m_punchTime_Elongation = 0.25f;
    public bool isOpenLuffySkill = false;

    public bool M_IsSword
    {
        set
        {
            m_IsSword = value;
        }
    }

    private bool m_IsSword = true;

    void Start()
    {
        Init();
        // Aims along +x by default, so a weapon held before any aim input points right.
        SetAimBaseRotation_mobile(new Vector3(1, 0, 0));
    }
    void Update()
    {
        // Runs before the control check, so a held weapon stays active and the hand keeps reaching
        // for the aim target even while the player cannot act.
        if (m_weapon)
        {
            m_weapon.gameObject.SetActive(true);
            GrabWeapon(m_weapon);
        }
        if (m_player == null || !m_player.canControl())
        {
            return;
        }
        //--位置信息--
        PositionInfo();

        AutoReloadingWeaponAmmo();
    }
    /// <summary>
    /// Reload slider taken from the UI manager; it is created on the first frame of a reload and
    /// destroyed when the reload ends or is stopped.
    /// </summary>
    private GameObject roloadGo = null;
    private Vector2 reloadPos;

    //auto reloading hot weapon ammo
    private void AutoReloadingWeaponAmmo()
    {
        // Starts a reload only for a held gun with no reload already running and a magazine at
        // zero or below.
        if (m_weapon == null) return;
        if (mfight != Fight.GUN) return;
        if (m_reloadingammocoroutine != null) return;
        if (m_weapon.m_curAmmo > 0) return;
        ReloadingWeaponAmmo();
    }
    public void ReloadingWeaponAmmo()
    {
        if (m_weapon == null) return;
        if (mfight != Fight.GUN) return;
        // Any running reload and its bar are dropped first, so calling this in the middle of a
        // reload starts the full wait again from zero.
        m_reloadingammocount = 0f;
        StopReloadingWeaponAmmo();
        m_reloadingammocoroutine = StartCoroutine(ReloadingWeaponAmmoCount());
    }
    public void StopReloadingWeaponAmmo()
    {
        if (m_reloadingammocoroutine != null)
        {
            StopCoroutine(m_reloadingammocoroutine);

            Destroy(roloadGo);
        }
        m_reloadingammocoroutine = null;
    }

    private IEnumerator ReloadingWeaponAmmoCount()
    {
        // Runs once per frame until the elapsed time reaches the reload time; if the reload time
        // is zero the loop is skipped and the ammo refills at once.
        while (m_reloadingammocount < m_reloadingammo)
        {
            // Keeps the bar 0.5 units above the head, projected to screen space each frame so it
            // follows the ragdoll.
            reloadPos = Camera.main.WorldToScreenPoint(m_player.GetComponentInChildren<Head>().transform.position + Vector3.up * 0.5f);
            if (roloadGo == null)
            {
                roloadGo = Singleton<UIManager>.getMe().Get4v4roload();
            }
            (roloadGo.transform as RectTransform).position = reloadPos;
            m_reloadingammocount += Time.deltaTime;
            // The slider shows the remaining fraction: with a 2 s reload, after 0.5 s it reads (2
            // - 0.5) / 2 = 0.75, falling to about 0 at the end.
            roloadGo.GetComponent<Slider>().value = ((m_reloadingammo - m_reloadingammocount) / m_reloadingammo);
            yield return null;
        }
        m_reloadingammocount = 0f;
        // Refills to full capacity, then clears the handle so AutoReloadingWeaponAmmo can start
        // the next reload.
        if (m_weapon != null)
        {
            m_weapon.m_curAmmo = m_weapon.m_Ammo;
        }
        Destroy(roloadGo);
        m_reloadingammocoroutine = null;
    }

    //--拾取武器--
    public void PickUpWeapon(WeaponBase_4v4 weapon)
    {
        // Init fills mAimBase and the limb references, which is needed when a pickup arrives
        // before Start has run.
        if (mAimBase == null)
        {
            Init();
        }
        // Points the aim base along the facing, so the weapon that GrabWeapon turns to match it
        // starts out pointing forward.
        if (m_player.m_Movement.m_face == Face.left)
        {
            mAimBase.rotation = Quaternion.LookRotation(Vector3.left);
        }
        else if (m_player.m_Movement.m_face == Face.right)
        {
            mAimBase.rotation = Quaternion.LookRotation(Vector3.right);
        }
        Init();
        m_weapon = weapon;
        GrabWeapon(weapon);
        m_HasWeapon = true;
        // The weapon is stopped, parented to the hand at its origin and turned along the forearm
        // (elbow to hand) before the joint is made, so the joint holds it in that pose.
        weapon.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        weapon.transform.SetParent(m_righthand.transform);
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.rotation = Quaternion.LookRotation(m_righthand.position - m_rightelbow.position);
        AttachHand(weapon.m_thisWeaponRigidbody, m_righthand);
        // The weapon's attack rate sets both the attack interval and the current cooldown count on
        // PlayerAttack.
        m_player.m_PlayerAttack.m_AttackSpeed = weapon.m_AttackRate;
        m_player.m_PlayerAttack.m_Attack_CD_Count = weapon.m_AttackRate;
        // Weapon type values under 200 count as guns and all others as melee; melee weapons also
        // pass on their hit force.
        if ((int)weapon.m_WeaponType < 200)
        {
            mfight = Fight.GUN;
            HotWeapon_4v4 hotWeapon = weapon as HotWeapon_4v4;
            if (hotWeapon != null)
            {
                m_reloadingammo = hotWeapon.m_ReloadingAmmoTime;
            }
        }
        else
        {
            m_player.m_PlayerAttack.m_coldattckforce = weapon.m_WeaponAtkForce;
            mfight = Fight.SWORD;
        }
    }
    private ConfigurableJoint AttachHand(Rigidbody startRig, Rigidbody endRig)
    {
        // The weapon body has to be dynamic for the joint to carry it with the hand.
        if (startRig.isKinematic)
        {
            startRig.isKinematic = false;
        }
        ConfigurableJoint newJoint = startRig.gameObject.AddComponent<ConfigurableJoint>();
        newJoint.angularXMotion = ConfigurableJointMotion.Limited;
        newJoint.angularYMotion = ConfigurableJointMotion.Limited;
        newJoint.angularZMotion = ConfigurableJointMotion.Limited;
        // One SoftJointLimit struct is copied into each limit: 30 degrees for Y, Z and high X,
        // then -30 for low X, giving a swing of ±30 degrees around every axis.
        SoftJointLimit softJoint = newJoint.angularYLimit;
        softJoint.limit = 30;
        newJoint.angularYLimit = softJoint;
        newJoint.highAngularXLimit = softJoint;
        newJoint.angularZLimit = softJoint;
        softJoint.limit = -30;
        newJoint.lowAngularXLimit = softJoint;
        // Linear motion is locked so the weapon cannot slide away from the hand, and projection
        // pulls it back if the solver drifts.
        newJoint.xMotion = ConfigurableJointMotion.Locked;
        newJoint.yMotion = ConfigurableJointMotion.Locked;
        newJoint.zMotion = ConfigurableJointMotion.Locked;
        newJoint.projectionMode = JointProjectionMode.PositionAndRotation;
        // The anchor is the hand's position in the weapon's local space; since the weapon was just
        // placed at the hand origin, this is close to zero.
        newJoint.anchor = startRig.transform.InverseTransformPoint(endRig.transform.position);
        newJoint.connectedBody = endRig;

        return newJoint;
    }

    private void FixedUpdate()
    {
        m_counter += Time.fixedDeltaTime;
        m_punchCD += Time.fixedDeltaTime;

    }
    void LateUpdate()
    {

        if (!m_player.canControl())
        {
            return;
        }
        //鼠标的位置
        MousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

    }
    void Init()
    {
        m_player = this.GetComponent<Player_4v4>();
        mjointAnimationMgr = m_player.m_JointAnimationMgr;
        mbodyDetect = m_player.m_BodyDetect;
        mstanding = m_player.m_StayStanding;
        mc_movement = m_player.m_Movement;
        mAimBase = m_player.m_AimBase;
        mAimTart = m_player.m_AimTarget;
        m_BalanceRotation = m_player.m_BalanceRotation;
        mcollisionforground = this.GetComponentsInChildren<x_PunchForce>();
        m_SetRigidbodysPara = m_player.m_SetRigidbodysPara;
        m_hip = mjointAnimationMgr.m_hip;
        m_rightLeg = mjointAnimationMgr.m_rightLeg;
        m_leftArm = mjointAnimationMgr.m_leftArm;
        m_leftLeg = mjointAnimationMgr.m_leftLeg;
        m_leftelbow = mjointAnimationMgr.m_leftelbow;
        m_lefthand = mjointAnimationMgr.m_lefthand;
        m_righthand = mjointAnimationMgr.m_righthand;
        m_rightknee = mjointAnimationMgr.m_rightknee;
        m_leftknee = mjointAnimationMgr.m_leftknee;
        m_head = mjointAnimationMgr.m_head;
        m_rightelbow = mjointAnimationMgr.m_rightelbow;
        m_torse = mjointAnimationMgr.m_torso;
        m_rightArm = mjointAnimationMgr.m_rightArm;
        m_Neck = mjointAnimationMgr.m_neck;
        m_rigids = mjointAnimationMgr.m_rigids;
        // Each hand and knee is expected to have a child named "3" holding its stretch component;
        // a missing child makes Find return null and the GetComponent call throw, which the catch
        // turns into isElongation = false.
        try
        {
            leftElbowElongation = m_lefthand.transform.Find("3").GetComponent<LeftElbowElongation>();
            rightElbowElongation = m_righthand.transform.Find("3").GetComponent<RightElbowElongation>();
            leftKennElongation = m_leftknee.transform.Find("3").GetComponent<LeftKennElongation>();
            rightKennElongation = m_rightknee.transform.Find("3").GetComponent<RightKennElongation>();
            isElongation = true;
        }
        catch (System.Exception)
        {
            isElongation = false;
        }
    }




    /// <summary>
    /// 角色平衡抬头
    /// </summary>
    public void SetAimBaseRotation()
    {
        //获得的是鼠标转向的反向量
        //指角色身体平衡朝向，与鼠标转向方向相反
        mAimBase.transform.rotation = Quaternion.LookRotation(MousePosition - m_NeckScreenPosition, -Vector3.forward);
    }

    /// <summary>
    /// Aims along a given direction instead of the mouse, with -z as the up hint, and turns a held
    /// weapon to match at once.
    /// </summary>
    public void SetAimBaseRotation_mobile(Vector3 dir)
    {
        mAimBase.transform.rotation = Quaternion.LookRotation(dir, -Vector3.forward);

        if (m_weapon)
        {
            m_weapon.transform.rotation = Quaternion.LookRotation(mAimBase.transform.forward);
        }
    }
    //--位置 - 
    private void PositionInfo()
    {
        // Returns early until Init has cached the limbs.
        if (m_leftknee == null)
        {
            return;
        }
        // Each tracked point is projected to screen space and its depth dropped, so it can be
        // compared directly with the mouse position.
        leftkneePosition = Camera.main.WorldToScreenPoint(m_leftknee.transform.position);
        leftkneeScreenPosition = new Vector3(leftkneePosition.x, leftkneePosition.y, 0);
        rightkneePosition = Camera.main.WorldToScreenPoint(m_rightknee.transform.position);
        rightkneeScreenPosition = new Vector3(rightkneePosition.x, rightkneePosition.y, 0);
        lefthandPosition = Camera.main.WorldToScreenPoint(m_lefthand.transform.position);
        lefthandScreenPosition = new Vector3(lefthandPosition.x, lefthandPosition.y, 0);
        righthandPosition = Camera.main.WorldToScreenPoint(m_righthand.transform.position);
        righthandScreenPosition = new Vector3(righthandPosition.x, righthandPosition.y, 0);
        m_hipPosition = Camera.main.WorldToScreenPoint(m_hip.transform.position);
        m_hipScreenPosition = new Vector3(m_hipPosition.x, m_hipPosition.y, 0);
        m_NeckPosition = Camera.main.WorldToScreenPoint(m_Neck.transform.position);
        m_NeckScreenPosition = new Vector3(m_NeckPosition.x, m_NeckPosition.y, 0);

    }



    //--空手
    public void EmptyAttack(Vector3 vec)
    {
        // When the skill flag is on but the stretch components were not found, neither branch runs
        // and the attack is ignored.
        if (isElongation && isOpenLuffySkill == true)
        {
            
            //伸长逻辑
            PunchElongation(vec);
        }
        else if (isOpenLuffySkill == false)
        {
            Punch(vec);
        }
    }

    /// <summary>
    /// Kicks with the left knee and left leg when the head is more than 0.5 above the balance
    /// height, and otherwise punches with all three parts of one arm. The early return after a kick
    /// leaves m_punchLeft unchanged.
    /// </summary>
    private void Punch(Vector3 vec)
    {
        // 手部 攻击力调整
        if (mbodyDetect.mheadDistanceToGround > m_SetRigidbodysPara.m_headBalanceHeight + 0.5f)
        {
            //膝盖和腿攻击
            StartCoroutine(DoPunch(m_leftknee, m_KneeAttackFactor, m_punchTime, m_punchcurve, vec));
            StartCoroutine(DoPunch(m_leftLeg, m_LegAttackFactor, m_punchTime, m_punchcurve, vec));
            return;
        }

        else
        {
            if (m_punchLeft)
            {
                StartCoroutine(DoPunch(m_leftArm, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
                StartCoroutine(DoPunch(m_leftelbow, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
                StartCoroutine(DoPunch(m_lefthand, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
            }
            else
            {
                StartCoroutine(DoPunch(m_rightArm, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
                StartCoroutine(DoPunch(m_righthand, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
                StartCoroutine(DoPunch(m_rightelbow, m_HandAttackFactor, m_punchTime, m_punchcurve, vec));
            }
        }
        // Switches sides so that successive ground punches alternate arms.
        m_punchLeft = !m_punchLeft;

    }
    //----调整攻击力大小
    public IEnumerator DoPunch(Rigidbody rig, float multiplier, float timeToPunch, AnimationCurve curve, Vector3 vec)
    {
        // t runs from 0 to 1 over timeToPunch seconds: with 0.15 s and a 0.02 s fixed step it
        // grows by about 0.133 per step, so the punch lasts about 8 steps.
        float t = 0f;
        while (t < 1)
        {
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime / timeToPunch;
            // Depth is dropped so punches stay in the x-y plane, and the direction is normalized,
            // so only the direction of vec matters.
            Vector3 _vec = new Vector3(vec.x, vec.y,0);
            // The velocity change per step is fixed step × multiplier × m_punchForce × curve
            // value: for a hand that is 0.02 × 1.5 × 100000 = 3000 times the curve. The torso gets
            // 3% of this so it follows the blow.
            rig.AddForce(_vec.normalized  *  Time.fixedDeltaTime *  multiplier * m_punchForce * curve.Evaluate(t), ForceMode.VelocityChange);
            m_torse.AddForce(_vec.normalized  *  Time.fixedDeltaTime *  multiplier * m_punchForce * 0.03f * curve.Evaluate(t), ForceMode.VelocityChange);
            // Keeps 70% of the limb's velocity after each step, which damps the build-up from the
            // repeated impulses.
            rig.velocity *= 0.7f;
            //when player come arm to the final.
            if (t > 0.3f)
            {
                // Past 30% of the curve, only the hands and the left knee spawn a hit effect,
                // turned to face the punch direction at the limb.
                if (rig == m_lefthand || rig == m_righthand || rig == m_leftknee)
                {
                    
                    if (m_AttackEffect == null)
                    {
                      
                        m_AttackEffect = this.PlayAtkEffect(rig);
                        if (m_AttackEffect != null)
                        {
                            m_AttackEffect.transform.rotation = Quaternion.LookRotation(_vec);
                            m_AttackEffect.transform.position = rig.transform.position;
                            Destroy(m_AttackEffect, 0.5f);
                        }
                    }
                }
                // From here on, each step also waits for a rendered frame as well as the fixed
                // update, so the rest of the punch runs at most once per frame.
                yield return null;
            }
        }
    }

    //根据刚体 动画播放释放不同的 受击特效
    GameObject PlayAtkEffect(Rigidbody rig)
    {
       
        // The effect is created by xingnengMgr at the limb's position; DoPunch sets its final
        // rotation and position afterwards.
        GameObject go2 = xingnengMgr.getMe().createTexiaogongji(rig.position, Quaternion.identity);
        return go2;
    }

    //--热兵器
    public void Hot_ColdWeaponAttack(Vector3 vec)
    {
        StartCoroutine(WaitRightelbow(vec));

    }
    IEnumerator WaitRightelbow(Vector3 vec)
    {
        if (!m_weapon)
            yield break;
        // Waits until the weapon points within 5 degrees of the target direction, giving up after
        // 0.5 s, and then fires either way.
        float time = 0;
        //瞄完后先攻击 热兵器0.5f，0.5s后攻击
        while (Vector3.Angle(vec, m_weapon.transform.forward) > 5f && time < 0.5f)
        {
            time += Time.deltaTime;
            yield return null;
        }
        float angle = Vector3.Angle(vec, (Vector3)Vector2.right);
        m_weapon.AttackType(vec);
    }
    //冷兵器
    public void WeaponAttack(Vector3 vec)
    {
        // Recoil: the hand and every body rigidbody get an instant velocity change along vec,
        // scaled by the weapon's recoil values and the fixed step.
        m_righthand.AddForce(vec.normalized * m_weapon.m_weaponRecoil * Time.fixedDeltaTime, ForceMode.VelocityChange);
        for (int i = 0; i < m_rigids.Length; i++)
        {
            m_rigids[i].AddForce(vec.normalized * m_weapon.m_weaponRecoilToBody * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
    }
    public void GrabWeapon(WeaponBase_4v4  weapon)
    {
        // Does nothing before Init has cached the hand, or when no weapon is given.
        if (null == m_righthand || null == weapon)
        {
            return;
        }
        //右手握住武器
        weapon.transform.rotation = Quaternion.LookRotation(mAimBase.transform.forward);
        weapon.transform.localPosition = Vector3.zero;
        //重新判断角色刚体脚本是左手或右手
        if (mc_movement.m_face == Face.right)
        {
            // Pulls the hand toward the aim target, shifted 0.3 in z (down for right facing, up
            // for left facing); the velocity change is gap × 5000 × frame time, so a 0.1 gap in a
            // 0.016 s frame gives 8.
            m_righthand.AddForce((new Vector3(mAimTart.position.x, mAimTart.position.y, mAimTart.position.z - 0.3f) - m_righthand.transform.position) * 5000f * Time.deltaTime, ForceMode.VelocityChange);
        }
        if (mc_movement.m_face == Face.left)
        {
            m_righthand.AddForce((new Vector3(mAimTart.position.x, mAimTart.position.y, mAimTart.position.z + 0.3f) - m_righthand.transform.position) * 5000f * Time.deltaTime, ForceMode.VelocityChange);
        }
    }
    public WeaponBase_4v4 GetCurWeapon()
    {
        return m_weapon;
    }
    public void SetCurWeapon(WeaponBase_4v4 weaponBase)
    {
        // Sets the attack speed, fight mode and reload time through ResetAttackInfo; unlike
        // PickUpWeapon, it neither parents nor joints the weapon.
        m_weapon = weaponBase;
        ResetAttackInfo();
        m_HasWeapon = weaponBase != null;   // an empty slot leaves the hands empty
        
    }
    public void ResetAttackInfo()
    {
        PlayerAttack_4v4 playerAttack;
        // Falls back to the component on this object while m_player is not yet cached.
        if (m_player && m_player.m_PlayerAttack)
        {
            playerAttack = m_player.m_PlayerAttack;
        }
        else
        {
            playerAttack = this.transform.GetComponent<PlayerAttack_4v4>();
        }
        if (m_weapon != null)
        {
            playerAttack.m_AttackSpeed = m_weapon.m_AttackRate;
            playerAttack.m_Attack_CD_Count = m_weapon.m_AttackRate;

            // Guns have to be HotWeapon_4v4 here, because the cast supplies the reload time that
            // the reload coroutine waits for.
            if ((int)m_weapon.m_WeaponType < 200)
            {
                mfight = Fight.GUN;
                m_reloadingammo = ((HotWeapon_4v4)m_weapon).m_ReloadingAmmoTime;
            }
            else
            {
                mfight = Fight.SWORD;
            }
        }
        else
        {
            // With no weapon, the bare-hand attack speed is used and the mode becomes EMPTY.
            playerAttack.m_AttackSpeed = playerAttack.m_HandAttackSpeed;
            playerAttack.m_Attack_CD_Count = playerAttack.m_AttackSpeed;
            mfight = Fight.EMPTY;
        }
    }




    /// <summary>
    /// 手部伸长相关
    /// </summary>
    private void PunchElongation(Vector3 vec)
    {
        // 手直接攻击
        if (mbodyDetect.mheadDistanceToGround > m_SetRigidbodysPara.m_headBalanceHeight + 0.5f)
        {
            //伸长
            if (vec.x > 0)
            {
                // When airborne, stretches the knee that is further along the attack direction:
                // attacking right (vec.x > 0) picks the knee with the larger x. The return skips
                // the side switch.
                if (m_leftknee.transform.position.x > m_rightknee.transform.position.x)
                {
                    leftKennElongation.Elongation(vec);
                }
                else
                {
                    rightKennElongation.Elongation(vec);
                }
            }
            else
            {
                if (m_leftknee.transform.position.x < m_rightknee.transform.position.x)
                {
                    leftKennElongation.Elongation(vec);
                }
                else
                {
                    rightKennElongation.Elongation(vec);
                }
            }
            return;
        }
        else
        {
            if (m_punchLeft)
            {
                //左臂伸长
                if (leftElbowElongation.Vect3IsZero)
                {
                    // Uses the preferred arm when its Vect3IsZero is true and otherwise tries the
                    // other arm; each stretch comes with a DoPunch on that arm's three parts over
                    // the longer 0.25 s curve.
                    StartCoroutine(DoPunch(m_leftArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_leftelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_lefthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    //伸长
                    leftElbowElongation.Elongation(vec);
                }
                //右臂伸长
                else if (rightElbowElongation.Vect3IsZero)
                {
                    StartCoroutine(DoPunch(m_rightArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_righthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_rightelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    //伸长
                    rightElbowElongation.Elongation(vec);
                }
            }
            else if (!m_punchLeft)
            {
                //右臂伸长
                if (rightElbowElongation.Vect3IsZero)
                {
                    StartCoroutine(DoPunch(m_rightArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_righthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_rightelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    //伸长
                    rightElbowElongation.Elongation(vec);
                }
                //左臂伸长
                else if (leftElbowElongation.Vect3IsZero)
                {
                    StartCoroutine(DoPunch(m_leftArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_leftelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    StartCoroutine(DoPunch(m_lefthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
                    //伸长
                    leftElbowElongation.Elongation(vec);
                }
            }
        }

        // The side switches even when neither arm could stretch.
        m_punchLeft = !m_punchLeft;
    }
}
