/*
 * 大乱斗模式的玩家，挂在布娃娃根节点上。Awake 取根上的组件和子节点的 AimBase/Aim_Target，
 * 新建并初始化普通子对象（关节动画、移动参数、攻击、输入、名字显示…）和状态机；
 * FixedUpdate 跑状态机，Update/LateUpdate 驱动输入（电脑按键在 LateUpdate）和其他子对象，门计时倒数。
 * 血量只通过 getHP/setHp 读写，isDead 看死亡状态或血量为 0。
 */
using UnityEngine;

public class player : MonoBehaviour
{
    [HideInInspector]
    public int m_playid = -1;
    [HideInInspector]
    public int m_level = 1;
    [HideInInspector]
    public int m_exp;
    [HideInInspector]
    public int m_gold;
    [HideInInspector]
    public string m_name;
    [HideInInspector]
    public string m_touxiang = string.Empty;
    [HideInInspector]
    public string m_playPifu = string.Empty;
    /// <summary>
    /// Awake copies this into m_Health, so later changes do not affect current health.
    /// </summary>
    public int m_Max_Health = 100;
    [HideInInspector]
    public bool m_IsDaLuanDouRoom;      // 在大乱斗房间里（显示血量指示）
    [HideInInspector]
    public bool _bComing_half;          // 中途加入
    /// <summary>
    /// Lowered by deltaTime in every Update with no floor, so it keeps falling below zero until
    /// something sets it again.
    /// </summary>
    public float m_time_portal = 1.0f;  // 传送门冷却

    // 根节点上的组件（Awake 里取）
    [System.NonSerialized]
    public HealthHandle m_healthHandle;
    [System.NonSerialized]
    public C_Movement m_Movement;
    [System.NonSerialized]
    public BehaviorControl m_BehaviorControl;
    [System.NonSerialized]
    public StayStanding m_StayStanding;
    [System.NonSerialized]
    public BalanceRotation m_BalanceRotation;
    [System.NonSerialized]
    public BodyDetect m_BodyDetect;
    [System.NonSerialized]
    public PlayerRigidBodyMgr m_PlayerRigidBodyMgr;
    [System.NonSerialized]
    public NetWorkPlayer m_NetWorkPlayer;
    [System.NonSerialized]
    public BeijiForce m_BeijiForce;
    [System.NonSerialized]
    public PlayerSkill m_PlayerSkill;
    [System.NonSerialized]
    public Transform m_AimBase;
    [System.NonSerialized]
    public Transform m_AimTarget;

    // 普通子对象（Awake 里新建）
    public PlayerStateMgr m_PlayerStateMgr;
    public JointAnimationMgr m_JointAnimationMgr;
    public SetRigidbodysPara m_SetRigidbodysPara;
    public StepChangeControl m_StepChangeControl;
    public C_Outcontrol m_Outcontrol;
    public PlayerAttack m_PlayerAttack;
    public PlayerDisable m_PlayerDisable;
    public PlayerMounts m_PlayerMounts;
    public PlayerSetPositon m_PlayerSetPositon;
    public CharactorNameShow m_CharactorNameShow;
    public MobileController m_mobileControl;
    public PlayerBeiji m_playerBeiji;
    pcControlMgr m_pcControlMgr;
    HandlerBody m_HandlerBody;
    bool m_isPc;

    int m_Health = 100;

    void Awake()
    {
        m_Health = m_Max_Health;

        // All of these are read from the root object only, and a missing one stays null. The Init
        // call below needs PlayerRigidBodyMgr to be present.
        m_healthHandle = GetComponent<HealthHandle>();
        m_Movement = GetComponent<C_Movement>();
        m_BehaviorControl = GetComponent<BehaviorControl>();
        m_StayStanding = GetComponent<StayStanding>();
        m_BalanceRotation = GetComponent<BalanceRotation>();
        m_BodyDetect = GetComponent<BodyDetect>();
        m_PlayerRigidBodyMgr = GetComponent<PlayerRigidBodyMgr>();
        m_NetWorkPlayer = GetComponent<NetWorkPlayer>();
        m_BeijiForce = GetComponent<BeijiForce>();
        m_PlayerSkill = GetComponent<PlayerSkill>();
        // The aim transforms come from children and stay null when absent.
        AimBase aimBase = GetComponentInChildren<AimBase>();
        if (aimBase != null)
        {
            m_AimBase = aimBase.transform;
        }
        Aim_Target aimTarget = GetComponentInChildren<Aim_Target>();
        if (aimTarget != null)
        {
            m_AimTarget = aimTarget.transform;
        }
        // Called here so the bodies are numbered before JointAnimationMgr and the others are
        // built, whichever Awake Unity runs first.
        m_PlayerRigidBodyMgr.Init();

        // 子对象的构造函数和 Init 按依赖顺序
        m_JointAnimationMgr = new JointAnimationMgr(this);
        m_SetRigidbodysPara = new SetRigidbodysPara(this);
        m_StepChangeControl = new StepChangeControl(this);
        m_Outcontrol = new C_Outcontrol(this);
        m_PlayerAttack = new PlayerAttack(this);
        m_PlayerDisable = new PlayerDisable(this);
        m_PlayerMounts = new PlayerMounts(this);
        m_PlayerSetPositon = new PlayerSetPositon(this);
        m_CharactorNameShow = new CharactorNameShow(this);
        m_mobileControl = new MobileController(this);
        m_pcControlMgr = new pcControlMgr(this);
        m_HandlerBody = new HandlerBody(this);
        m_playerBeiji = new PlayerBeiji(this);

        // Only these eight get Init here. SetRigidbodysPara, PlayerMounts, HandlerBody and
        // PlayerBeiji get none, and m_mobileControl's Init waits for Start on clients.
        m_JointAnimationMgr.Init();
        m_StepChangeControl.Init();
        m_Outcontrol.Init();
        m_PlayerAttack.Init();
        m_PlayerDisable.Init();
        m_PlayerSetPositon.Init();
        m_CharactorNameShow.Init();
        m_pcControlMgr.Init();

        // 进入空闲状态时要用到 m_Movement
        m_PlayerStateMgr = new PlayerStateMgr(this);
    }

    void Start()
    {
        // m_playid 在 Instantiate 之后才设置，所以这些放在 Start
        m_IsDaLuanDouRoom = Singleton<pClientRoomMgr>.getMe().getPlayer(m_playid) == this;
        // Any platform other than Android and iPhone counts as PC, editors included.
        m_isPc = Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
        if (!CommonConstants.isServer)
        {
            m_mobileControl.Init();
        }
    }

    void FixedUpdate()
    {
        // 状态机跟物理步同步
        m_PlayerStateMgr.loop();
        // HandlerBody is driven twice: here on the physics step and again in Update.
        m_HandlerBody.FixedUpdate();
    }

    void Update()
    {
        m_PlayerStateMgr.Update();
        m_PlayerAttack.Update();
        if (!CommonConstants.isServer)
        {
            m_mobileControl.Update();
        }
        m_HandlerBody.Update();
        m_StepChangeControl.Update();
        m_CharactorNameShow.Update();
        m_time_portal -= Time.deltaTime;
    }

    void LateUpdate()
    {
        // 屏幕操作界面每帧先回到空闲再读触摸，电脑按键在它之后
        if (m_isPc && canControl())
        {
            m_pcControlMgr.Update();
        }
        m_CharactorNameShow.LateUpdate();
    }

    void OnEnable()
    {
        if (m_mobileControl != null)
        {
            m_mobileControl.OnEnable();
        }
    }

    void OnDisable()
    {
        if (m_mobileControl != null)
        {
            m_mobileControl.OnDisable();
        }
    }

    void OnDestroy()
    {
        if (m_CharactorNameShow != null)
        {
            m_CharactorNameShow.OnDestroy();
        }
        if (m_mobileControl != null)
        {
            m_mobileControl.OnDestroy();
        }
    }

    public e_play_State_type GetCurrentState()
    {
        return m_PlayerStateMgr.getCurStateType();
    }

    public Vector3 getHipPosition()
    {
        // Reads the hip through JointAnimationMgr, so this needs Awake to have run.
        return m_JointAnimationMgr.m_hip.transform.position;
    }

    /// <summary>
    /// 死亡状态或血量为 0；出错时当作已死亡
    /// </summary>
    public bool isDead()
    {
        // If m_PlayerStateMgr is missing, the call throws, and the player is logged and counted as
        // dead.
        try
        {
            // Only a health of exactly 0 counts here. A negative value passed to setHp counts only
            // if the state is also dead.
            return m_PlayerStateMgr.getCurStateType() == e_play_State_type.e_AiType_dead || m_Health == 0;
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

    public void setHp(int hp)
    {
        // Stored as given, with no clamp to the range 0 to m_Max_Health.
        m_Health = hp;
    }

    // 是本机账号的角色
    public bool canControl()
    {
        // m_playid is -1 until the creator sets it, so a fresh character is not controllable.
        return Account.getMe().getPlayId() == m_playid;
    }

    public void SetPlayerMoveAbility()
    {
        m_Movement.enabled = true;
        m_BehaviorControl.enabled = true;
        m_pcControlMgr.enabled = true;
        m_mobileControl.SetPlayerMoveAbility();
    }

    // 禁止移动并回到空闲
    public void CancelPlayerMoveAbility()
    {
        // The flags are cleared before the state change, and the state manager is the only part
        // checked for null.
        m_Movement.enabled = false;
        m_BehaviorControl.enabled = false;
        m_pcControlMgr.enabled = false;
        m_mobileControl.CancelPlayerMoveAbility();
        if (m_PlayerStateMgr != null)
        {
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle, null);
        }
    }

    public void DestroySelf()
    {
        // Destroys the object at once rather than at frame end, so OnDestroy runs inside this
        // call.
        DestroyImmediate(gameObject);
    }
}
