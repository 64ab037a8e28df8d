/*
 * Turns keyboard and mouse input into actions for one player, and does nothing on the server. The
 * constructor only stores the player. Init must run before Update, because Update reads the joint
 * rigidbodies and components that Init caches. Each Update first projects the hip to screen space
 * to form an attack direction, then fires, maps keys to movement states, throws the weapon and
 * releases a skill, in that order. Each action handler first checks that the player can be
 * controlled, and handled input sends a standby-time reset once the client is logged in.
 */
using UnityEngine;
using UnityEngine.UI;

public class pcControlMgr
{
    player m_player;
    /// <summary>
    /// When false, Update returns at once and no input is read.
    /// </summary>
    public bool enabled = true;
    public pcControlMgr(player player)
    {
        m_player = player;
    }
    JointAnimationMgr m_jointAnimationMgr;
    PlayerAttack m_playerAttack;
    C_Movement m_movement;
    /// <summary>
    /// Copies references out of the player's joint animation manager and components, so
    /// m_player.m_JointAnimationMgr must already be set when this is called.
    /// </summary>
    public void Init()
    {
        m_jointAnimationMgr = m_player.m_JointAnimationMgr;
        m_playerAttack = m_player.m_PlayerAttack;
        m_movement = m_player.m_Movement;
        m_hip = m_jointAnimationMgr.m_hip;
        lefthand = m_jointAnimationMgr.m_lefthand;
        m_righthand = m_jointAnimationMgr.m_righthand;
        m_rightknee = m_jointAnimationMgr.m_rightknee;
        m_leftknee = m_jointAnimationMgr.m_leftknee;
        m_head = m_jointAnimationMgr.m_head;
        m_rightelbow = m_jointAnimationMgr.m_rightelbow;
        m_rightArm = m_jointAnimationMgr.m_rightArm;
    }
    Rigidbody m_head;
    Rigidbody m_hip;
    Rigidbody lefthand;
    Rigidbody m_righthand;
    Rigidbody m_rightknee;
    Rigidbody m_leftknee;
    Rigidbody m_rightelbow;
    Rigidbody m_rightArm;
    Vector3 m_hipPosition;
    Vector3 m_lefthandPosition;
    Vector3 m_righthandPosition;
    Vector3 m_leftkneePosition;
    Vector3 m_rightkneePosition;
    Vector3 m_hipScreenPosition;
    Vector3 m_lefthandScreenPosition;
    Vector3 m_righthandScreenPosition;
    Vector3 m_rightkneeScreenPosition;
    Vector3 m_leftkneeScreenPosition;
    Vector3 m_MousePosition;
    Vector3 m_attackdirection;
    public void Update()
    {
        if (!enabled)
        {
            return;
        }
        // Server builds never process local input.
        if (CommonConstants.isServer)
        {
            return;
        }
        // PositionInfo must run before Attack, since Attack reads the m_attackdirection it writes
        // in the same frame.
        PositionInfo();
        Attack();
        pC_key();
        ThrowWeapon();
        ReleaseSkill();
    }
    /// <summary>
    /// True on every frame the left mouse button is held, not only the frame it goes down.
    /// </summary>
    public bool CanSpecialAttack()
    {
        if (!Input.GetMouseButton(0))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 位置信息
    /// </summary>
    private void PositionInfo()
    {
        // WorldToScreenPoint gives pixels in x and y and the distance from the camera in z; the
        // screen copies below keep only x and y.
        m_hipPosition = Camera.main.WorldToScreenPoint(m_hip.transform.position);
        m_hipScreenPosition = new Vector3(m_hipPosition.x, m_hipPosition.y, 0);
        m_lefthandPosition = Camera.main.WorldToScreenPoint(lefthand.transform.position);
        m_lefthandScreenPosition = new Vector3(m_lefthandPosition.x, m_lefthandPosition.y, 0);
        m_righthandPosition = Camera.main.WorldToScreenPoint(m_righthand.transform.position);
        m_righthandScreenPosition = new Vector3(m_righthandPosition.x, m_righthandPosition.y, 0);
        m_leftkneePosition = Camera.main.WorldToScreenPoint(m_leftknee.transform.position);
        m_leftkneeScreenPosition = new Vector3(m_leftkneePosition.x, m_leftkneePosition.y, 0);
        m_rightkneePosition = Camera.main.WorldToScreenPoint(m_rightknee.transform.position);
        m_rightkneeScreenPosition = new Vector3(m_rightkneePosition.x, m_rightkneePosition.y, 0);
        m_MousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        // The direction is the mouse minus the hip in screen pixels, with z forced to 0. For
        // example, hip at (400,300) and mouse at (500,300) gives (100,0), aiming right. It is not
        // normalised, so its length grows with the mouse's distance from the hip.
        m_attackdirection = new Vector3((m_MousePosition - m_hipPosition).x, (m_MousePosition - m_hipPosition).y, 0);
    }
    /// <summary>
    /// 投掷武器
    /// </summary>
    private void ThrowWeapon()
    {
        if (!m_player.canControl())
        {
            return;
        }
        if (!Input.GetKeyDown(KeyCode.B))
        {
            return;
        }
        // Standby is reset on any B press, even when there is no weapon to throw.
        ResetStandbytime();
        if (!m_player.m_BehaviorControl.m_weapon)
        {
            return;
        }
        // The throw goes to the server with the player id and the aim base's forward vector, not
        // the mouse direction.
        pClientMsgThrowWeapon.getMe().SendThrowWeaponMsgToPsever(m_player.m_playid , m_player.m_AimBase.forward);
    }

    /// <summary>
    /// 射击动作
    /// </summary>
    private void Attack()
    {
        if (!m_player.canControl())
        {
            return;
        }
        // A held button means a shot is attempted every frame while pressed; CanAttack decides
        // whether each one goes through.
        if (!Input.GetMouseButton(0))
        {
            return;
        }
        // The reset comes before the UI check, so a click on UI still counts as activity.
        ResetStandbytime();
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (!m_player.m_PlayerAttack.CanAttack())
        {
            return;
        }
        m_playerAttack.Attack(m_attackdirection);
    }

    /// <summary>
    /// 电脑按键
    /// </summary>
    private void pC_key()
    {
        if (!m_player.canControl())
        {
            return;
        }
        // The if/else chain allows one state change per frame at most, and combinations are tested
        // before single keys so they win. Holding A and S crouches left instead of running left.
        // Holding A and D matches the D branch first and runs right. The W combinations use
        // GetKeyDown, so a jump fires only on the frame W goes down.
        if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_left);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_right);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.A) && Input.GetKeyDown(KeyCode.W))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_left);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.D) && Input.GetKeyDown(KeyCode.W))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_right);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.Q))
        {
            // Q and E give walking states, while A and D give running states.
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_left);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.D))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.E))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_right);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.A))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_left);
            ResetStandbytime();
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
            ResetStandbytime();
        }
        else if (Input.GetKey(KeyCode.S))
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun);
            ResetStandbytime();
        }
    }

    private void ReleaseSkill()
    {
        if (!m_player.canControl())
        {
            return;
        }
        // The skill component's flag gates this; F is only read once that flag is set.
        if (!m_player.m_PlayerSkill.m_canEnterActiveSkills)
        {
            return;
        }
        if (!Input.GetKeyDown(KeyCode.F))
        {
            return;
        }
        m_player.m_PlayerSkill.ReleaseSkill();
    }
    /// <summary>
    /// 重置待机时间
    /// </summary>
    void ResetStandbytime()
    {
        // Nothing is sent until the login flag is set, so input before login does not reset
        // standby.
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            return;
        }
        pClientMsgResetStandbytime.getMe().SendResetStandbytime();
    }
}
