/*
 * Turns player commands into forces on the ragdoll. Start collects the rigidbodies and helper
 * components through Player_4v4 and its JointAnimationMgr_4v4, so every command needs Start to
 * have run. The run, walk and crouch commands set facing and the balance target rotation, start
 * the run animation and add a velocity change to every body. Jump is shared by the jump commands
 * and gated by a 0.3 s timer that FixedUpdate advances. It tries a ground jump first and a wall
 * jump only if none happened. Death hands the body over to physics by disabling the components
 * that drive it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class C_Movement_4v4 : MonoBehaviour
{

    /// <summary>
    /// Grace period in seconds. Jump still counts as grounded while either knee's m_StemEmptyTimer
    /// is at most this value.
    /// </summary>
    public float stepEmptyTime = 0.15f;
    public float m_torsoForce;
    public float m_HorizonralexternalForce = 45;
    /// <summary>
    /// Multiplied by 5 in Start, so an Inspector value of 100 becomes 500 for the sideways push in
    /// UP_Left and UP_Right.
    /// </summary>
    public float m_Up_Horizon = 100;
    public float m_Down_Vertical = 80;
    public float m_VerticalexternalForce = 200;
    public float m_jumpForce = 30;
    public float m_HorizonalWalkForce = 10;
    /// <summary>
    /// Multiplied by 1.2 in Start, so 25 becomes 30. It is used only for the wall jump.
    /// </summary>
    public float m_jumpForceMultiplier = 25;
    public MovementEvent m_ForwardEvent;
    public MovementEvent m_BackEvent;
    [HideInInspector]
    public Player_4v4 m_player;
    [HideInInspector]
    public JointAnimationMgr_4v4 m_jointAnimationMgr;
    [HideInInspector]
    public bool m_IsInWater;
    [HideInInspector]
    public State m_state;
    [HideInInspector]
    public AimBase m_aimBase;
    [HideInInspector]
    public Face m_face;
    /// <summary>
    /// Set by BeginDoubleJump. While it is true, each ground jump lowers doublejumpcount.
    /// </summary>
    [HideInInspector]
    public bool doublejump;
    [HideInInspector]
    public bool doublejumpflag;
    /// <summary>
    /// Starts at 2. When a ground jump brings it to 0, doublejump is cleared and an effect is
    /// spawned at the feet.
    /// </summary>
    [HideInInspector]
    public int doublejumpcount;
    public bool m_flag2 = true;
    /// <summary>
    /// Cleared by a ground jump and set again by FixedUpdate once m_jumptimer reaches m_jumptime.
    /// Jump returns this flag and tries a wall jump only while it is true.
    /// </summary>
    public bool m_flag1 = true;

    private Rigidbody m_leftLeg;
    private Rigidbody m_rightLeg;
    private Rigidbody m_rightknee;
    private Rigidbody m_leftknee;
    private Rigidbody m_torso;
    private Rigidbody m_righthand;
    private Rigidbody m_lefthand;
    private Rigidbody m_hip;
    /// <summary>
    /// Every ragdoll body from the joint animation manager. Most commands push all of them equally.
    /// </summary>
    private Rigidbody[] m_rigidbodys;
    private C_Outcontrol_4v4 m_c_outcontrol;
    private BodyDetect_4v4 m_bodydect;
    private StayStanding_4v4 m_standing;
    private StepChangeControl_4v4 m_StepChangeControl;
    private BalanceRotation_4v4 m_balanceRotation;
    /// <summary>
    /// Read by Do_WallJump for wall contact and its normal. Jump reads the knees' own x_PunchForce
    /// separately.
    /// </summary>
    private x_PunchForce[] m_collisionForGround;

    /// <summary>
    /// Cooldown between jumps. Start sets m_jumptimer to this value, so the first jump is not
    /// blocked.
    /// </summary>
    private float m_jumptime = 0.3f;
    private float m_jumptimer;
    private Vector3 m_wallnormal;
    #region 脚本生命周期函数

    void Start()
    {
        m_player = GetComponent<Player_4v4>();
        m_jointAnimationMgr = m_player.m_JointAnimationMgr;
        m_rigidbodys = m_jointAnimationMgr.m_rigids;
        m_collisionForGround = GetComponentsInChildren<x_PunchForce>();
        m_standing = m_player.m_StayStanding;
        m_bodydect = GetComponent<BodyDetect_4v4>();
        m_StepChangeControl = GetComponent<StepChangeControl_4v4>();
        m_balanceRotation = GetComponent<BalanceRotation_4v4>();
        m_aimBase = GetComponentInChildren<AimBase>();
        m_c_outcontrol = GetComponent<C_Outcontrol_4v4>();
        m_hip = m_jointAnimationMgr.m_hip;
        m_rightknee = m_jointAnimationMgr.m_rightknee;
        m_leftknee = m_jointAnimationMgr.m_leftknee;
        m_leftLeg = m_jointAnimationMgr.m_leftLeg;
        m_rightLeg = m_jointAnimationMgr.m_rightLeg;
        m_torso = m_jointAnimationMgr.m_torso;
        m_righthand = m_jointAnimationMgr.m_righthand;
        m_lefthand = m_jointAnimationMgr.m_lefthand;
        m_jumptimer = m_jumptime;
        // Scales the Inspector values in place. This runs once per component, so the values shown
        // at runtime are already scaled.
        m_Up_Horizon = 5 * m_Up_Horizon;
        m_jumpForceMultiplier = 1.2f * m_jumpForceMultiplier;
    }
    void FixedUpdate()
    {
        m_jumptimer += Time.fixedDeltaTime;
        // Re-arms m_flag1 0.3 s after the last jump, which is 15 fixed updates at 0.02 s each.
        if (m_jumptimer >= m_jumptime)
        {
            m_flag1 = true;
        }

    }

    public void BeginDoubleJump()
    {
        doublejumpflag = true;
        doublejump = true;
        // Allows two ground jumps before the double jump ends; see Jump.
        doublejumpcount = 2;
    }

    public void EndDoubleJump()
    {
        doublejumpflag = false;
        doublejump = false;

    }

    public void StartSwordaiAttack(List<Player_4v4> _player)
    {
        // Looked up on every call. With no sword among the children, the call does nothing.
        SwordMgr_4v4 temp = GetComponentInChildren<SwordMgr_4v4>();
        if (temp != null)
        {
            temp.StartAccack(_player);
        }
    }

    public void EndSwordaiAttack()
    {
        SwordMgr_4v4 temp = GetComponentInChildren<SwordMgr_4v4>();
        if (temp != null)
        {
            temp.EndAttack();
        }
    }
    #endregion
    /// <summary>
    /// 向右移动
    /// </summary>
    public void MoveRight()
    {
        if (m_ForwardEvent != null)
        {
            m_ForwardEvent();
        }
        // Run, jump and crouch commands call ResetPlayer and set the e_yes check before pushing.
        // The walk commands call Walkfector instead.
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        m_face = Face.right;
        // Turning 90 degrees about up makes the balance target face +x; left uses 270.
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(90, Vector3.up);
        m_jointAnimationMgr.RunAnimation();
        foreach (Rigidbody r in m_rigidbodys)
        {
            // Each call adds 45 * 0.02 = 0.9 units of rightward speed to every body at a 0.02 s
            // step, regardless of mass. The torso then gets a continuous force the other way.
            r.AddForce(Vector3.right * m_HorizonralexternalForce * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        m_torso.AddForce(-Vector3.right * m_torsoForce, ForceMode.Force);

    }
    /// <summary>
    /// 向左移动
    /// </summary>
    public void MoveLeft()
    {
        if (m_BackEvent != null)
        {
            m_BackEvent();
        }
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        m_face = Face.left;
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(270, Vector3.up);
        m_jointAnimationMgr.RunAnimation();
        foreach (Rigidbody r in m_rigidbodys)
        {
            r.AddForce(-Vector3.right * m_HorizonralexternalForce * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }

        m_torso.AddForce(Vector3.right * m_torsoForce, ForceMode.Force);
    }

    public void WalkLeft()
    {
        if (m_BackEvent != null)
        {
            m_BackEvent();
        }
        m_face = Face.left;
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(270, Vector3.up);
        m_c_outcontrol.Walkfector();
        m_jointAnimationMgr.RunAnimation();
        foreach (Rigidbody r in m_rigidbodys)
        {
            // Like running, but with m_HorizonalWalkForce: 10 * 0.02 = 0.2 per body per call, and
            // without ResetPlayer.
            r.AddForce(-Vector3.right * m_HorizonalWalkForce * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        m_torso.AddForce(Vector3.right * m_torsoForce, ForceMode.Force);

    }

    public void WalkRight()
    {
        if (m_ForwardEvent != null)
        {
            m_ForwardEvent();
        }
        m_face = Face.right;
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(90, Vector3.up);
        m_c_outcontrol.Walkfector();
        m_jointAnimationMgr.RunAnimation();
        foreach (Rigidbody r in m_rigidbodys)
        {
            r.AddForce(Vector3.right * m_HorizonalWalkForce * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        m_torso.AddForce(-Vector3.right * m_torsoForce, ForceMode.Force);

    }

    /// <summary>
    /// 跳
    /// </summary>
    public bool Jump()
    {
        // Within m_jumptime of the last jump, nothing is applied and the current flag is returned.
        if (m_jumptimer < m_jumptime)
        {
            return m_flag1;
        }
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        // Counts as grounded in water, when BodyDetect reports ground, or when either knee left
        // the ground no more than stepEmptyTime ago.
        if (m_IsInWater || m_bodydect.IsBodyGround()
            || m_leftknee.GetComponent<x_PunchForce>().m_StemEmptyTimer <= stepEmptyTime
            || m_rightknee.GetComponent<x_PunchForce>().m_StemEmptyTimer <= stepEmptyTime)
        {
            PlayJumpEffect();
            foreach (Rigidbody r in m_rigidbodys)
            {
                // Applies an impulse of m_jumpForce * fixedDeltaTime to each body, 30 * 0.02 = 0.6
                // with the defaults. The flag and timer are set inside the loop, so they change
                // only if there is at least one body.
                r.AddForce(Vector3.up * m_jumpForce * Time.fixedDeltaTime, ForceMode.Impulse);
                m_flag1 = false;
                m_jumptimer = 0;
            }
            m_standing.m_gravityFactor = 0f;

            if (doublejump)
            {
                doublejumpcount--;
                // With doublejumpcount at 2, the first ground jump leaves 1. The second reaches 0,
                // which ends the double jump and spawns the effect at the feet.
                if (doublejumpcount == 0)
                {
                    doublejump = false;
                    float x = m_hip.position.x;
                    float y = (m_rightLeg.position.y + m_leftLeg.position.y) / 2;
                    float z = m_hip.position.z;
                    Vector3 pos = new Vector3(x, y, z);
                    GameObject gg = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/texiao/PifuTexiao/aixing"), pos, Quaternion.identity);

                    gg.transform.rotation = Quaternion.LookRotation(Vector3.up);
                }
            }
        }


        // A ground jump in this call has already cleared m_flag1, so the wall jump is tried only
        // when no ground jump happened.
        if (m_flag1 == true)
        {
            if (Do_WallJump())
            {
                m_standing.m_gravityFactor = 0f;
                PlayJumpWallEffect();
                foreach (Rigidbody r in m_rigidbodys)
                {
                    if (m_bodydect.mCanJumpWallRebound)
                    {
                        // Adds an outward push along the wall normal, 30 * 0.8 * 0.02 = 0.48 with
                        // the scaled multiplier, but only when BodyDetect allows rebound. The
                        // upward part, 30 * 1.8 * 0.02 = 1.08, is always added.
                        r.AddForce(m_wallnormal * m_jumpForceMultiplier * 0.8f * Time.fixedDeltaTime, ForceMode.Impulse);
                    }

                    r.AddForce(Vector3.up * m_jumpForceMultiplier * 1.8f * Time.fixedDeltaTime, ForceMode.Impulse);
                    // The wall jump restarts the cooldown but leaves m_flag1 true, so Jump returns
                    // true after it.
                    m_jumptimer = 0;
                }
            }
        }
        return m_flag1;
    }

    private void PlayJumpWallEffect()
    {
        float x = m_hip.position.x;
        // Places the effect at the hip's x and z, at a height halfway between the two legs.
        float y = (m_rightLeg.position.y + m_leftLeg.position.y) / 2;
        float z = m_hip.position.z;
        Vector3 pos = new Vector3(x, y, z);
        // The effect manager may return null, in which case no effect is shown.
        GameObject gg = xingnengMgr.getMe().createTexiaoJumpWall(pos, Quaternion.identity);
        if (gg == null)
        {
            // 没有创建，退出
            return;
        }

        gg.transform.position = pos;
        // LookRotation(up) turns the effect's forward axis straight up. The effect is destroyed
        // after 0.5 s.
        gg.transform.rotation = Quaternion.LookRotation(Vector3.up);
        UnityEngine.Object.Destroy(gg, 0.5f);
    }

    private void PlayJumpEffect()
    {
        float x = m_hip.position.x;
        float y = (m_rightLeg.position.y + m_leftLeg.position.y) / 2;
        float z = m_hip.position.z;
        Vector3 pos = new Vector3(x, y, z);
        GameObject gg = xingnengMgr.getMe().createTexiaoJump(pos, Quaternion.identity);
        if (gg == null)
        {
            // 没有创建，退出
            return;
        }
        gg.transform.position = pos;
        gg.transform.rotation = Quaternion.LookRotation(Vector3.up);
        UnityEngine.Object.Destroy(gg, 0.5f);
    }

    private bool Do_WallJump()
    {
        // The first part that reports wall contact supplies m_wallnormal; the later parts are not
        // checked.
        for (int i = 0; i < m_collisionForGround.Length; i++)//碰撞到墙
        {
            if (m_collisionForGround[i].IsCollisionWall == true)
            {
                m_wallnormal = m_collisionForGround[i].wallnormal;
                return true;
            }
        }
        return false;

    }
    /// <summary>
    /// 向下蹲
    /// </summary>
    public void Down()
    {
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        foreach (Rigidbody r in m_rigidbodys)
        {
            // Switches off the standing-up force before a downward push of 200 * 0.02 = 4 per
            // body. It is set again for every body, with the same result.
            m_standing.m_StandUpMultiForce = 0;
            r.AddForce(Vector3.down * m_VerticalexternalForce * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
    }
    /// <summary>
    /// 往左跳
    /// </summary>
    public void UP_Left()
    {
        if (m_BackEvent != null)
        {
            m_BackEvent();
        }

        // Only UP_Left checks for this component, and it does so after raising m_BackEvent.
        if (m_c_outcontrol == null)
        {
            return;
        }

        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        m_jointAnimationMgr.RunAnimation();
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(270, Vector3.up);
        // The sideways push below is applied whether or not Jump actually jumped. It adds 500 *
        // 0.02 = 10 units of speed per body even during the cooldown.
        Jump();
        foreach (Rigidbody r in m_rigidbodys)
        {
            r.AddForce(-Vector3.right * m_Up_Horizon * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        m_face = Face.left;

    }
    /// <summary>
    /// 往右跳
    /// </summary>
    public void UP_Right()
    {
        if (m_ForwardEvent != null)
        {
            m_ForwardEvent();
        }
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        m_balanceRotation.mTarget.rotation = Quaternion.AngleAxis(90, Vector3.up);
        m_jointAnimationMgr.RunAnimation();
        Jump();
        foreach (Rigidbody r in m_rigidbodys)
        {
            r.AddForce(Vector3.right * m_Up_Horizon * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        m_face = Face.right;
    }
    /// <summary>
    /// 往右蹲
    /// </summary>
    public void Down_Right()
    {
        if (m_ForwardEvent != null)
        {
            m_ForwardEvent();
        }
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        foreach (Rigidbody r in m_rigidbodys)
        {
            m_standing.m_StandUpMultiForce = 0;
            r.AddForce(Vector3.down * m_Down_Vertical * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        // MoveRight raises m_ForwardEvent and resets again, so the event fires twice per call. The
        // crouch part uses m_Down_Vertical: 80 * 0.02 = 1.6 per body.
        MoveRight();
        m_face = Face.right;

    }
    /// <summary>
    /// 往左蹲
    /// </summary>
    public void Down_Left()
    {
        if (m_BackEvent != null)
        {
            m_BackEvent();
        }
        m_c_outcontrol.ResetPlayer();
        m_c_outcontrol.m_e_check = E_Check.e_yes;
        foreach (Rigidbody r in m_rigidbodys)
        {
            m_standing.m_StandUpMultiForce = 0;
            r.AddForce(Vector3.down * m_Down_Vertical * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
        MoveLeft();
        m_face = Face.left;
    }

    public void Fly()
    {
        foreach (Rigidbody r in m_rigidbodys)
        {
            // Each call adds 6000 * fixedDeltaTime of upward speed to every body, which is 120 at
            // a 0.02 s step.
            r.AddForce(Vector3.up * 6000 * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
    }

    public void Death()
    {
        // Fetches the player here in case Death runs before Start.
        if (!m_player)
            m_player = GetComponent<Player_4v4>();
        // Items are dropped first. Then the balance, standing, behavior, mobile input and body
        // detection components are disabled, leaving the ragdoll to physics alone.
        m_player.m_itemBackpack.ThrowAllItem();

        m_player.m_BalanceRotation.enabled = false;
        m_player.m_StayStanding.enabled = false;
        m_player.m_BehaviorControl.enabled = false;
        m_player.m_mobileControl.enabled = false;
        m_player.m_BodyDetect.enabled = false;
        m_player.m_bIsPlayerDeath = true;
    }

    public bool CanController()
    {
        return m_player.canControl();
    }
}
