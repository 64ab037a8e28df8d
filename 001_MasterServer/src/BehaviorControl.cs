/*
 * Drives a ragdoll fighter's attacks and weapon handling. Each frame Update sets the fight mode
 * from the held weapon's type number, refreshes joint screen positions, and schedules a network
 * drop once ammo runs out. Outside callers trigger attacks. EmptyAttack chooses between arm
 * punches, leg kicks or elongated limbs, and every strike runs through the DoPunch coroutine,
 * which applies curve-shaped impulses over fixed steps. PickUpWeapon parents the weapon to the
 * right hand and joints it there, GrabWeapon then holds the aiming pose every frame, and
 * DropWeapon or ThrowWeapon release it and restore the hand attack speed. Init must have run
 * before any of this; PickUpWeapon calls it itself.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// Empty subclass; all behaviour comes from BehaviorControl_pc.
/// </summary>
public class BehaviorControl : BehaviorControl_pc
{
}
public class BehaviorControl_pc : MonoBehaviour
{
	public float m_EmptyAtkHipdowmForce;
	[HideInInspector]
	public BehaviorEvent m_BehaviorbackEvent;
	[HideInInspector]
	public BehaviorEvent m_BehaviorForwardEvent;
	[HideInInspector]
	public WeaponBase m_weapon;
	[HideInInspector]
	public bool m_HasWeapon;
	/// <summary>
	/// Set once a drop has been scheduled or a throw made, so Update does not schedule another
	/// drop; PickUpWeapon clears it.
	/// </summary>
	[HideInInspector]
	public bool m_Weapondrop;
	/// <summary>
	/// The player's aim target; GrabWeapon pulls the right hand toward it every frame.
	/// </summary>
	Transform mAimTart;

	//调节各种攻击方式的参数
	public float m_KneeAttackFactor =5f;
	public float m_LegAttackFactor = 4f;
	public float m_HandAttackFactor =1.5f;
	/// <summary>
	/// Seconds for DoPunch's t to run from 0 to 1; with a 0.02 fixed step, 0.02/0.15 ≈ 0.133 per
	/// step, so a punch lasts 8 steps.
	/// </summary>
	public float m_punchTime = 0.15f;
	/// <summary>
	/// Scales every punch impulse; the torso receives 3% of the limb impulse.
	/// </summary>
	public float m_punchForce = 100000f;

	/// <summary>
	/// Slower, separate settings used only by PunchElongation.
	/// </summary>
	float m_HandAttackFactor_Elongation = 1.5f;
	float m_punchTime_Elongation = 0.25f;


	[HideInInspector]
	internal player m_player;
	[HideInInspector]
	internal Fight mfight;
	/// <summary>
	/// Its rotation decides where a held weapon points; the SetAimBaseRotation methods and
	/// PickUpWeapon set it.
	/// </summary>
	[HideInInspector]
	public Transform mAimBase;
	/// <summary>
	/// Screen positions with z zeroed, refreshed by PositionInfo, so they compare directly with
	/// MousePosition.
	/// </summary>
	[HideInInspector]
	public Vector3 m_hipScreenPosition;
	[HideInInspector]
	public Vector3 MousePosition;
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

	[HideInInspector]
	public  Rigidbody m_Neck;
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
	/// <summary>
	/// Every body rigidbody; WeaponAttack applies recoil to all of them.
	/// </summary>
	[HideInInspector]
	public Rigidbody[] m_rigids;

	/// <summary>
	/// Raw WorldToScreenPoint results that still hold depth in z; only x and y are copied to the
	/// screen fields.
	/// </summary>
	Vector3 m_NeckPosition;
	Vector3 m_hipPosition;
	Vector3 lefthandPosition;
	Vector3 righthandPosition;
	Vector3 leftkneePosition;
	Vector3 rightkneePosition;



	JointAnimationMgr mjointAnimationMgr;
	x_PunchForce[] mcollisionforground;

	BodyDetect mbodyDetect;
	StayStanding mstanding;
	C_Movement mc_movement;
	BalanceRotation m_BalanceRotation;

	SetRigidbodysPara m_SetRigidbodysPara;
	GameObject m_AttackEffect;

	/// <summary>
	/// When true, GrabWeapon adds the sword pose forces; PickUpWeapon sets it from the sword's
	/// attack mode.
	/// </summary>
	private bool m_IsSword = true;
	public bool M_IsSword
	{
		set
		{
			m_IsSword = value;
		}
	}


	void Start()
	{
		Init ();
	}

	/// <summary>
	/// Caches references from the player and its JointAnimationMgr. Start calls it, and
	/// PickUpWeapon calls it too in case a pickup happens first.
	/// </summary>
	void Init()
	{
		m_player = GetComponent<player>();

		mjointAnimationMgr = this.m_player.m_JointAnimationMgr;
		this.mbodyDetect = this.m_player.m_BodyDetect;
		this.mstanding = this.m_player.m_StayStanding;
		this.mc_movement = this.m_player.m_Movement;
		this.mAimBase = this.m_player.m_AimBase;
		this.mAimTart = this.m_player.m_AimTarget;
		this.m_BalanceRotation = this.m_player.m_BalanceRotation;
		mcollisionforground = this.GetComponentsInChildren<x_PunchForce> ();
		this.m_SetRigidbodysPara = this.m_player.m_SetRigidbodysPara ; 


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


		// Each limb's elongation part lives under a child named "3"; if Find returns null, the
		// GetComponent call throws, and isElongation stays false.
		try
		{
			leftElbowElongation = m_lefthand.transform.Find("3").GetComponent<LeftElbowElongation>();
			rightElbowElongation = m_righthand.transform.Find("3").GetComponent<RightElbowElongation>();
			leftKennElongation = m_leftknee.transform.Find("3").GetComponent<LeftKennElongation>();
			rightKennElongation = m_rightknee.transform.Find("3").GetComponent<RightKennElongation>();
			isElongation = true;
		}
		catch (Exception) { isElongation = false; }
	}

	/// <summary>
	/// With this on, EmptyAttack uses elongated punches, and only when isElongation is true; with
	/// it on and no elongation parts, EmptyAttack does nothing.
	/// </summary>
	public bool isOpenLuffySkill ;
	LeftElbowElongation leftElbowElongation;
	RightElbowElongation rightElbowElongation;
	LeftKennElongation leftKennElongation;
	RightKennElongation rightKennElongation;
	bool isElongation;


	void Update()
	{
		// The fight mode is reclassified before the control check, so it stays current even while
		// the player cannot be controlled.
		if (m_weapon)
		{
			GrabWeapon(m_weapon);
			// Type numbers below 200 count as guns and 200 or more as swords; PickUpWeapon uses
			// the same split.
			if ((int)m_weapon.m_WeaponType < 200 )
			{
				mfight = Fight.GUN;
			}
			if ((int)m_weapon.m_WeaponType >= 200 )
			{
				mfight = Fight.SWORD;
			}
		}
		else
		{
			mfight = Fight.EMPTY;
		}
		if(this.m_player!=null && !this.m_player.canControl() ){
			return  ; 
		}
		PositionInfo();

		// An empty weapon schedules NetWorkDropWeapon one second later, and the flag keeps this to
		// one schedule per weapon.
		if(m_weapon && m_weapon.m_Ammo<=0 && !m_Weapondrop && m_player.canControl() )
		{
			((MonoBehaviour)this).Invoke("NetWorkDropWeapon", 1f);
			this.m_Weapondrop = true;
		}

	}

    private float m_punchCD;
    private float m_counter;

	void FixedUpdate()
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
        // z is zeroed so the value can be subtracted from the zeroed screen positions.
        MousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
	}

	public void SetAimBaseRotation()//测试用鼠标控制
	{
		mAimBase.rotation = Quaternion.LookRotation(MousePosition - m_NeckScreenPosition, -Vector3.forward);
	}
	/// <summary>
	/// Uses the given direction as-is, with -z as up, and snaps a held weapon to the same forward.
	/// </summary>
	public void SetAimBaseRotation_mobile(Vector3 dir )
	{
		mAimBase.rotation = Quaternion.LookRotation(dir  , -Vector3.forward);
		if (m_weapon)
		{
			m_weapon.transform.rotation = Quaternion.LookRotation(mAimBase.transform.forward);
		}
	}

	void PositionInfo()
	{
		// Returns early until Init has resolved the bones.
		if (m_leftknee==null) return;
		//实时获取屏幕坐标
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

	#region 继承

    /// <summary>
    /// Speed handed to the weapon's own ThrowWeapon.
    /// </summary>
    private float ThrowWeaponSpeed = 100;

    /// <summary>
    /// Alternates which arm punches; Punch and PunchElongation share it.
    /// </summary>
    private bool m_punchLeft;
    public void EmptyAttack(Vector3 vec)
    {
        if (isElongation && isOpenLuffySkill)
        {
            PunchElongation(vec);
        }
        else if (!isOpenLuffySkill)
        {
            Punch(vec); 
        }
    }


    /// <summary>
    /// Alternates which leg kicks; it toggles only on the kick branch, so the hand order is
    /// unaffected.
    /// </summary>
    private bool m_punchLegLeft;
    void Punch(Vector3 vec)
    {
        // A head higher than the balance height plus 0.5 means legs instead of arms. Example:
        // balance height 1.0 and head at 1.6 kick, while 1.4 punches.
        if (mbodyDetect.mheadDistanceToGround > m_SetRigidbodysPara.m_headBalanceHeight + 0.5f)
        {
            if (m_punchLegLeft)
            {
                StartCoroutine(DoPunch(this.m_leftknee, this.m_KneeAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
                StartCoroutine(DoPunch(this.m_leftLeg, this.m_LegAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            }
            else
            {
                StartCoroutine(DoPunch(this.m_rightknee, this.m_KneeAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
                StartCoroutine(DoPunch(this.m_rightLeg, this.m_LegAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            }
            m_punchLegLeft = !m_punchLegLeft;
            return;
        }

        if (m_punchLeft)
        {
            StartCoroutine(DoPunch(this.m_leftArm, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            StartCoroutine(DoPunch(this.m_leftelbow, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            StartCoroutine(DoPunch(this.m_lefthand, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
        }
        else
        {
            StartCoroutine(DoPunch(this.m_rightArm, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            StartCoroutine(DoPunch(this.m_righthand, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));
            StartCoroutine(DoPunch(this.m_rightelbow, this.m_HandAttackFactor, this.m_punchTime, this.m_punchcurve, vec));

        }
        m_punchLeft = !m_punchLeft;
    }






	/// <summary>
	/// Each fixed step advances t by fixedDeltaTime/timeToPunch and pushes the limb along vec with
	/// z dropped. Example: step 0.02, multiplier 1.5, force 100000 and curve value 1 give an
	/// impulse of 3000 on the limb and 90 on the torso. The last step can take t past 1 before the
	/// curve is evaluated.
	/// </summary>
	public IEnumerator DoPunch( Rigidbody rig, float multiplier, float timeToPunch, AnimationCurve curve , Vector3 vec )
	{
		float t = 0;
		while (t < 1)
		{
			yield return new WaitForFixedUpdate();
			t += Time.fixedDeltaTime / timeToPunch;
			Vector3 _vec = new Vector3(vec.x,vec.y,0);
			rig.AddForce(_vec.normalized * Time.fixedDeltaTime * multiplier * m_punchForce * curve.Evaluate(t), ForceMode.Impulse);//过滤掉Z轴
			this.m_torse.AddForce(_vec.normalized * Time.fixedDeltaTime * multiplier * m_punchForce*0.03f * curve.Evaluate(t), ForceMode.Impulse);
			// Cuts the limb's current velocity to 70% each step, so motion does not pile up across
			// the repeated impulses.
			rig.velocity *= 0.7f;
			// Past 30% of the punch, the left hand, right hand or left knee spawns a hit effect.
			// m_AttackEffect is shared, so only one effect exists at a time, until it is destroyed
			// after 0.5 s. From then on each step also waits a frame.
			if(t > 0.3f )
			{
				if (rig == m_lefthand || rig == m_righthand || rig == m_leftknee )
				{
					if (m_AttackEffect == null)
					{
						m_AttackEffect = PlayAtkEffect( rig );
						if (m_AttackEffect != null)
						{
							m_AttackEffect.transform.rotation = Quaternion.LookRotation(_vec);
							m_AttackEffect.transform.position = rig.transform.position;
							Destroy(m_AttackEffect , 0.5f);
						}
					}
				}
				yield return null;
			}



		}
	}

	private GameObject PlayAtkEffect( Rigidbody rig )
	{
		// The result may be null; DoPunch checks for that before placing it.
		GameObject  obj = xingnengMgr.getMe().createTexiaogongji(rig.position, Quaternion.identity);
		return obj;
	}

    /// <summary>
    /// Cleared by ThrowWeapon and turned back on by a timer 0.5 s later.
    /// </summary>
    [HideInInspector]
    public bool m_canPickUpWeapon = true;
    public void Hot_ColdWeaponAttack(Vector3 vec)
    {
        StartCoroutine(WaitRightelbow(vec));
    }


    /// <summary>
    /// Waits up to 0.5 s for the weapon's forward to come within 5 degrees of vec, then attacks. If
    /// the weapon never lines up, the attack still fires at the timeout.
    /// </summary>
    IEnumerator WaitRightelbow(Vector3 vec)
    {
        if (!this.m_weapon)
            yield break;

        float time = 0.0f;
        while (this.m_weapon && Vector3.Angle(vec, m_weapon.transform.forward) > 5.0f && time < 0.5f)
        {
            time += Time.deltaTime;
            yield return null;
        }
        if (!this.m_weapon)
            yield break;
        float angle = Vector3.Angle(vec, Vector2.right);

        m_weapon.AttackType(vec);
    }


    /// <summary>
    /// 武器射击攻击方式
    /// </summary>
    public void WeaponAttack(Vector3 vec)
    {
        // Needs a held weapon. The right hand gets the weapon's recoil along vec, and every body
        // rigidbody gets the body recoil, both scaled by the fixed time step.
        this.m_righthand.AddForce(vec.normalized * this.m_weapon.m_weaponRecoil * Time.fixedDeltaTime, ForceMode.Impulse);
        for (int i = 0; i < m_rigids.Length; i++)
        {
            m_rigids[i].AddForce(vec.normalized * this.m_weapon.m_weaponRecoilToBody * Time.fixedDeltaTime, ForceMode.Impulse);
        }
    }

    public AnimationCurve m_punchcurve;
    public AnimationCurve m_weaponCurve;
    /// <summary>
    /// 拾取一个武器
    /// </summary>
    /// <param name="weapon"></param>
    public void PickUpWeapon(WeaponBase weapon)
    {
		// Points the aim base along the facing so the weapon starts level toward it.
		if (this.mAimBase == null)
		{
			this.Init();
		}
		if (this.m_player.m_Movement.m_face == Face.left)
		{
			this.mAimBase.rotation = Quaternion.LookRotation(Vector3.left );
		}
		else if (this.m_player.m_Movement.m_face == Face.right)
		{
			this.mAimBase.rotation = Quaternion.LookRotation(Vector3.right );
		}

        this.Init();
        m_weapon = weapon;
        this.GrabWeapon(weapon);
        m_Weapondrop = false;
        this.m_HasWeapon = true;
        weapon.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Seats the weapon at the hand's origin, pointing along the forearm from elbow to hand.
        weapon.transform.SetParent(this.m_righthand.transform);
        weapon.transform.localPosition = Vector3.zero;
		weapon.transform.rotation = Quaternion.LookRotation(this.m_righthand.position - this.m_rightelbow.position);


        // Joints the weapon's body to the hand so physics keeps it held.
        AttachHand(weapon.m_thisWeaponRigidbody, m_righthand);






        // Both set to the weapon's rate; DropWeapon and ThrowWeapon restore them to the hand
        // speed.
        this.m_player.m_PlayerAttack.m_AttackSpeed = weapon.m_AttackRate;
        this.m_player.m_PlayerAttack.m_Attack_CD_Count = weapon.m_AttackRate;

        if ((int)weapon.m_WeaponType < 200 )
        {
            this.mfight = Fight.GUN;
        }


        if ((int)weapon.m_WeaponType >= 200 )
        {
            this.m_player.m_PlayerAttack.m_coldattckforce = weapon.m_WeaponAtkForce;
            this.mfight = Fight.SWORD;
        }
        // The hand joint gets 0 on pickup, and DropWeapon and ThrowWeapon set it back to 5.
        this.m_player.m_JointAnimationMgr.m_righthand.GetComponent<RightHand>().ChangeJoint(0f);

        // A Sword in Mode_Two gets the sword pose, a Sword in Mode_One or any non-sword weapon
        // does not, and other modes keep the previous value.
        var sword = weapon.gameObject.GetComponent<Sword>();
        if (sword != null )
        {
            if (sword.attackMode == AttackMode.Mode_One)
            {
                m_IsSword = false;
            }
            if (sword.attackMode == AttackMode.Mode_Two)
            {
                m_IsSword = true;
            }
        }
        else
        {
            m_IsSword = false;
        }

    }

	/// <summary>
	/// Adds a joint on the weapon body connected to the hand, with position locked and each
	/// rotation axis limited to 30 degrees. The anchor is the hand's position in the weapon's local
	/// space, so nothing jumps when the joint attaches. A kinematic body is made dynamic so the
	/// joint can move it.
	/// </summary>
	private ConfigurableJoint AttachHand( Rigidbody startRig , Rigidbody endRig  )
	{
		if (startRig.isKinematic)
		{
			startRig.isKinematic = false;
		}
		var configurableJoint = startRig.gameObject.AddComponent<ConfigurableJoint>();
		configurableJoint.angularXMotion = ConfigurableJointMotion.Limited;
		configurableJoint.angularYMotion = ConfigurableJointMotion.Limited;
		configurableJoint.angularZMotion = ConfigurableJointMotion.Limited;
		// SoftJointLimit is a struct, so the copy is edited and assigned back; one 30 serves high
		// X, Y and Z, and -30 serves low X.
		SoftJointLimit softJointLimit = configurableJoint.angularYLimit;
		softJointLimit.limit = 30;
		configurableJoint.angularYLimit = softJointLimit;
		configurableJoint.highAngularXLimit = softJointLimit;
		configurableJoint.angularZLimit = softJointLimit;
		softJointLimit.limit = -30;
		configurableJoint.lowAngularXLimit = softJointLimit;


		configurableJoint.xMotion = ConfigurableJointMotion.Locked;
		configurableJoint.yMotion = ConfigurableJointMotion.Locked;
		configurableJoint.zMotion = ConfigurableJointMotion.Locked;
		configurableJoint.projectionMode = JointProjectionMode.PositionAndRotation;
		configurableJoint.anchor = startRig.transform.InverseTransformPoint( endRig.transform.position);
		configurableJoint.connectedBody = endRig;
		return configurableJoint;

	}

    /// <summary>
    /// 抓着武器时的姿势表现
    /// </summary>
    /// <param name="weapon"></param>
    public void GrabWeapon(WeaponBase weapon)
    {

        {
            // Called at pickup and every Update while a weapon is held; it returns when there is
            // no hand or weapon or m_HasWeapon is false.
            if (null == m_righthand || null == weapon || !m_HasWeapon)//说明没有拿武器
            {
                return;
            }
        }

		Vector3 fwd = this.mAimBase.forward;
		weapon.transform.rotation = Quaternion.LookRotation(fwd);
		weapon.transform.localPosition = Vector3.zero;
		// The pull is distance × 5000 × deltaTime, so a hand 0.2 off at 0.016 s gets 16. The
		// target z is shifted 0.3 toward -z when facing right and +z when facing left.
		if (mc_movement.m_face == Face.right)
		{
			//武器始终朝向指针方向  
			m_righthand.AddForce( (new Vector3(mAimTart.position.x, mAimTart.position.y, mAimTart.position.z-0.3f) - m_righthand.transform.position)*5000*Time.deltaTime,ForceMode.Impulse);
		}
		if(mc_movement.m_face == Face.left)
		{
			m_righthand.AddForce((new Vector3(mAimTart.position.x, mAimTart.position.y, mAimTart.position.z +0.3f )- m_righthand.transform.position)*5000*Time.deltaTime, ForceMode.Impulse);
		} 

		// The sword pose pushes the upper arm against the aim's x direction and down, and lifts
		// the head by a fixed 150 each call.
		if ( m_IsSword)
		{
			if (fwd.x > 0)
			{
				this.m_rightArm.AddForce(Vector3.left *1100*Time.deltaTime, ForceMode.Impulse);
			}
			if (fwd.x < 0)
			{
				this.m_rightArm.AddForce( Vector3.right *1100*Time.deltaTime,  ForceMode.Impulse);
			}
			this.m_rightArm.AddForce(Vector3.down *7000*Time.deltaTime, ForceMode.Impulse);
			m_head.AddForce(Vector3.up*150,ForceMode.Impulse);
		}

    }

    /// <summary>
    /// Only sends the drop message to the server; Update invokes it by its string name, so renaming
    /// it breaks that call.
    /// </summary>
    public void NetWorkDropWeapon()
    {
        pClientMsgWeaponDropFromPlayerHand.getMe().SendWeaponDropMsgToPServer();
    }

    /// <summary>
    /// 放下武器
    /// </summary>
    public void DropWeapon()
    {
        // No-op without a weapon; otherwise it unparents the weapon, makes its collider a trigger
        // and lets the weapon's DropDown run.
        if (this.m_weapon == null)
        {
            return;
        }
        this.m_weapon.transform.SetParent(null);
        this.m_weapon.m_collider.isTrigger = true;
        this.m_weapon.DropDown();
        this.m_weapon = null;
        this.m_HasWeapon = false;


        this.m_player.m_PlayerAttack.m_AttackSpeed = this.m_player.m_PlayerAttack.m_HandAttackSpeed;
        this.m_player.m_PlayerAttack.m_Attack_CD_Count = this.m_player.m_PlayerAttack.m_AttackSpeed;

        this.mfight = Fight.EMPTY;
        this.m_player.m_JointAnimationMgr.m_righthand.GetComponent<RightHand>().ChangeJoint(5f);

    }

    /// <summary>
    /// Differs from DropWeapon in that it leaves the collider alone, throws at ThrowWeaponSpeed
    /// along dir, and switches the player into the attack state with dir. It also blocks pickups
    /// for 0.5 s, which keeps the thrown weapon from being grabbed again at once.
    /// </summary>
    public void ThrowWeapon(Vector3 dir)
    {
        if (!m_weapon)
        {
            return;
        }
        this.m_weapon.transform.SetParent(null);
        this.m_HasWeapon = false;
        this.m_Weapondrop = true;
        this.m_weapon.ThrowWeapon(dir, ThrowWeaponSpeed);
        this.m_weapon = null;


        this.m_player.m_PlayerAttack.m_AttackSpeed = this.m_player.m_PlayerAttack.m_HandAttackSpeed;
        this.m_player.m_PlayerAttack.m_Attack_CD_Count = this.m_player.m_PlayerAttack.m_AttackSpeed;

        this.mfight = Fight.EMPTY;

        this.m_player.m_JointAnimationMgr.m_righthand.GetComponent<RightHand>().ChangeJoint(5f);

        this.m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_att,dir);  

        m_canPickUpWeapon = false;
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
        {
            m_canPickUpWeapon = true;
        }), 0.5f, 1);


    }

	/// <summary>
	/// Airborne kicks extend the knee that leads in vec's x direction, and only if it is idle.
	/// Example: vec.x &gt; 0 with the left knee at x 1.2 and the right at 1.0 extends the left
	/// knee.
	/// </summary>
	private void PunchElongation(Vector3 vec )
	{
		if (mbodyDetect.mheadDistanceToGround > m_SetRigidbodysPara.m_headBalanceHeight + 0.5f)
		{
			//伸长模式
			if ( vec.x > 0 )
			{
				if (m_leftknee.transform.position.x > m_rightknee.transform.position.x)
				{
					if (leftKennElongation.Vect3IsZero)
						leftKennElongation.Elongation(vec);
				}
				else
				{
					if (rightKennElongation.Vect3IsZero)
						rightKennElongation.Elongation(vec);
				}
			}
			else
			{
				if (m_leftknee.transform.position.x < m_rightknee.transform.position.x)
				{
					if (leftKennElongation.Vect3IsZero)
						leftKennElongation.Elongation(vec);
				}
				else
				{
					if (rightKennElongation.Vect3IsZero)
						rightKennElongation.Elongation(vec);
				}
			}
			return;
		}



		// Prefers the arm chosen by m_punchLeft and falls back to the other arm when that one is
		// still extended. If both are busy nothing fires, but the toggle still flips.
		if (m_punchLeft)
		{
			//左手
			if (leftElbowElongation.Vect3IsZero)
			{
				StartCoroutine(DoPunch(m_leftArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_leftelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_lefthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				leftElbowElongation.Elongation(vec);
			}
			else if (rightElbowElongation.Vect3IsZero)
			{
				StartCoroutine(DoPunch(m_rightArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_righthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_rightelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				rightElbowElongation.Elongation(vec);
			}
		}
		else
		{
			if (rightElbowElongation.Vect3IsZero)
			{
				StartCoroutine(DoPunch(m_rightArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_righthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_rightelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				rightElbowElongation.Elongation(vec);
			}
			else if (leftElbowElongation.Vect3IsZero)
			{
				StartCoroutine(DoPunch(m_leftArm, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_leftelbow, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				StartCoroutine(DoPunch(m_lefthand, m_HandAttackFactor_Elongation, m_punchTime_Elongation, m_punchcurve, vec));
				leftElbowElongation.Elongation(vec);
			}
		}
		m_punchLeft = !m_punchLeft;
	}


    #endregion
}
