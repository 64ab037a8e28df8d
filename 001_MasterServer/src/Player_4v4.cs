/*
 * Acts as the hub for one player object: Awake caches its sibling components and three child
 * marker transforms, and creates a state manager bound to this player. Unity then drives that
 * manager, calling loop on each physics step and Update on each frame, while a portal timer counts
 * down. Health is kept private and is read or written only through getHP and setHp, and isDead
 * combines it with the dead state. Movement switches toggle the movement and behaviour components
 * together with the mobile controller, and cancelling also forces the Idle state.
 */
using UnityEngine;

public class Player_4v4 : MonoBehaviour
{
    [HideInInspector]
    public int m_playid = -1;

    [HideInInspector]
    public int m_level = 1;

    public int m_Max_Health = 100;

    [HideInInspector]
    public BeijiForce_4v4 m_BeijiForce;

    [HideInInspector]
    public PlayerStateMgr_4v4 m_PlayerStateMgr;

    [HideInInspector]
    public CharactorNameShow_4v4 m_CharactorNameShow;

    [HideInInspector]
    public StayStanding_4v4 m_StayStanding;

    [HideInInspector]
    public JointAnimationMgr_4v4 m_JointAnimationMgr;

    [HideInInspector]
    public C_Movement_4v4 m_Movement;

    [HideInInspector]
    public BehaviorControl_4v4 m_BehaviorControl;

    [HideInInspector]
    public BalanceRotation_4v4 m_BalanceRotation;

    [HideInInspector]
    public SetRigidbodysPara m_SetRigidbodysPara;

    [HideInInspector]
    public StepChangeControl_4v4 m_StepChangeControl;

    [HideInInspector]
    public BodyDetect_4v4 m_BodyDetect;

    [HideInInspector]
    public BalanceLeg_4v4 m_BalanceLeg;

    [HideInInspector]
    public PlayerRigidBodyMgr_4v4 m_PlayerRigidBodyMgr;

    [HideInInspector]
    public PlayerAttack_4v4 m_PlayerAttack;

    [HideInInspector]
    public PlayerDisable_4v4 m_PlayerDisable;

    [HideInInspector]
    public PlayerSetPositon m_PlayerSetPositon;

    [HideInInspector]
    public NetWorkPlayer_4v4 m_NetWorkPlayer;

    [HideInInspector]
    public HealthHandle_4v4 m_healthHandle;

    [HideInInspector]
    public MobileController_4v4 m_mobileControl;

    [HideInInspector]
    public PlayerBeiji_4v4 m_playerBeiji;

    [HideInInspector]
    public ItemBackpack_4v4 m_itemBackpack;

    [HideInInspector]
    public PlayerSkill_4v4 m_PlayerSkill;

    [HideInInspector]
    public C_Outcontrol_4v4 m_Outcontrol;

    [HideInInspector]
    public string m_playPifu = string.Empty;

    [HideInInspector]
    public string m_touxiang = string.Empty;

    [HideInInspector]
    public Transform m_Target;

    [HideInInspector]
    public Transform m_AimTarget;

    [HideInInspector]
    public Transform m_AimBase;

    public float m_time_portal = 1.0f;

    [HideInInspector]
    public int m_exp;

    [HideInInspector]
    public int m_gold;

    [HideInInspector]
    public bool _bComing_half;

    [HideInInspector]
    public string m_name;

    [HideInInspector]
    public bool m_bIsPlayerDeath = false;

    [HideInInspector]
    public ETeam m_team;

    [HideInInspector]
    public int m_CurGold;

    /// <summary>
    /// Starts at 100, but Awake overwrites it with m_Max_Health, so the inspector value sets the
    /// starting health.
    /// </summary>
    int m_Health = 100;
   

    public void Awake()
    {
        m_Health = m_Max_Health;
       
        m_CharactorNameShow = GetComponent<CharactorNameShow_4v4>();
        m_StayStanding = GetComponent<StayStanding_4v4>();
        m_JointAnimationMgr = GetComponent<JointAnimationMgr_4v4>();
        m_Movement = GetComponent<C_Movement_4v4>();
        m_BehaviorControl = GetComponent<BehaviorControl_4v4>();
        m_BalanceRotation = GetComponent<BalanceRotation_4v4>();
        m_BeijiForce = GetComponent<BeijiForce_4v4>();
        m_SetRigidbodysPara = new SetRigidbodysPara(this);   // plain classes, as the free-for-all fighter makes them
        m_StepChangeControl = GetComponent<StepChangeControl_4v4>();
        m_BodyDetect = GetComponent<BodyDetect_4v4>();
        m_BalanceLeg = GetComponent<BalanceLeg_4v4>();
        m_PlayerRigidBodyMgr = GetComponent<PlayerRigidBodyMgr_4v4>();
        m_PlayerAttack = GetComponent<PlayerAttack_4v4>();
        m_PlayerDisable = GetComponent<PlayerDisable_4v4>();
        m_NetWorkPlayer = GetComponent<NetWorkPlayer_4v4>();
        m_healthHandle = GetComponent<HealthHandle_4v4>();
        m_itemBackpack = GetComponent<ItemBackpack_4v4>();
        m_PlayerSkill = GetComponent<PlayerSkill_4v4>();
        m_Outcontrol = GetComponent<C_Outcontrol_4v4>();
        m_PlayerSetPositon = new PlayerSetPositon(this);
        // GetComponentInChildren returns null when no child carries the component, and reading
        // .transform then throws, so these three child markers must exist under the player.
        m_Target = GetComponentInChildren<RotateTarget>().transform;
        m_AimBase = GetComponentInChildren<AimBase>().transform;
        m_AimTarget = GetComponentInChildren<Aim_Target>().transform;
     
      
        // The state manager gets this player through its constructor and also through its m_player
        // field.
        m_PlayerStateMgr = new PlayerStateMgr_4v4(this);
        m_PlayerStateMgr.m_player = this;
        m_mobileControl = GetComponent<MobileController_4v4>();

        m_playerBeiji = GetComponent<PlayerBeiji_4v4>();
    }

    void FixedUpdate()
    {
       
      
        if (m_PlayerStateMgr != null)
        {
            // Runs on the fixed physics timestep, so the state loop advances in step with the
            // rigidbody simulation rather than with the frame rate.
            m_PlayerStateMgr.loop();
        }
    }

    void Update()
    {
        if (m_PlayerStateMgr != null)
        {

            m_PlayerStateMgr.Update();
        }

        // Has no floor, so it keeps going negative; starting at 1.0 at 60 frames per second, it
        // reaches about 0 after 60 frames.
        m_time_portal -= Time.deltaTime;
      
    }

    public e_play_State_type GetCurrentState()
    {
        return m_PlayerStateMgr.getCurStateType();
    }

    public Vector3 getHipPosition()
    {
      return  m_JointAnimationMgr.m_hip.transform.position;

    }

    public void setScale(float s)
    {
         transform.localScale = new Vector3(s, s, s);
    }

    /// <summary>
    /// Returns true when the state is dead or health is exactly 0; setHp(-5) alone does not count.
    /// Any exception, such as a null state manager, is logged and reported as dead.
    /// </summary>
    public bool isDead()
    {
        try
        {
            bool result = (m_PlayerStateMgr.getCurStateType() == e_play_State_type.e_AiType_dead);
            if (m_Health == 0)
            {
                result = true;
            }
            return result;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
        return true;
        
    }

    public int getHP()
    {
        return m_Health;
    }

    /// <summary>
    /// Does not clamp, so values above m_Max_Health or below 0 are stored as given.
    /// </summary>
    public void setHp(int hp)
    {
        m_Health = hp;
    }

    /// <summary>
    /// Returns true only when the local account's play id equals m_playid, which holds -1 until it
    /// is assigned.
    /// </summary>
    public bool canControl()
    {
        if (Account.getMe().getPlayId() == m_playid)
        {
            return true;
        }
        return false;
    }

    public void SetPlayerMoveAbility()
    {
        m_Movement.enabled = true;
        m_BehaviorControl.enabled = true;
        m_mobileControl.SetPlayerMoveAbility();
    }

    /// <summary>
    /// Disables the same three movement sources that SetPlayerMoveAbility enables, then forces the
    /// state machine to Idle, passing null as the second argument.
    /// </summary>
    public void CancelPlayerMoveAbility()
    {
        m_Movement.enabled = false;
        m_BehaviorControl.enabled = false;
        m_mobileControl.CancelPlayerMoveAbility();
    
        if (m_PlayerStateMgr != null)
        {
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle, null);
        }

    }

    public void DestroySelf()
    {
        // DestroyImmediate removes the object at once instead of at the end of the frame, so any
        // held reference to it is invalid right after this call.
        DestroyImmediate(this.gameObject);
    }
}
