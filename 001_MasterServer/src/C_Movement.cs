/*
 * 大乱斗角色的移动：把状态机的命令变成布娃娃刚体上的力。Start 从 player 和它的 JointAnimationMgr
 * 取刚体和辅助组件，所以命令要在 Start 之后。跑、走、蹲设置朝向和平衡目标并推动所有刚体；
 * 跳跃 0.3 秒冷却，先试地面跳，没跳成再试蹬墙跳；死亡时关掉驱动身体的组件，交给物理。
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Movement : MonoBehaviour
{
    /// <summary>
    /// Jump compares this with each knee's m_StemEmptyTimer, so a jump pressed just after stepping
    /// off an edge still counts.
    /// </summary>
    public float stepEmptyTime = 0.15f;         // 膝盖离地不超过这个时间仍算着地
    /// <summary>
    /// Applied to the torso against the run or walk direction after the whole-body push.
    /// </summary>
    public float m_torsoForce;
    /// <summary>
    /// Push scales this by fixedDeltaTime as a velocity change on every rigidbody. For example,
    /// 45*0.02 = 0.9 per call.
    /// </summary>
    public float m_HorizonralexternalForce = 45;
    /// <summary>
    /// Horizontal push for UP_Left and UP_Right. With the default it becomes 500, which is 10 per
    /// call at a 0.02 fixed step.
    /// </summary>
    public float m_Up_Horizon = 100;            // Start 里乘 5
    /// <summary>
    /// Downward push used by Down_Left and Down_Right before they move sideways.
    /// </summary>
    public float m_Down_Vertical = 80;
    /// <summary>
    /// Downward push used by Down.
    /// </summary>
    public float m_VerticalexternalForce = 200;
    /// <summary>
    /// Ground-jump impulse on each rigidbody, scaled by fixedDeltaTime. For example, 30*0.02 = 0.6.
    /// </summary>
    public float m_jumpForce = 30;
    public float m_HorizonalWalkForce = 10;
    /// <summary>
    /// The default 25 becomes 30, so a wall jump gives 30*0.8 = 24 outward and 30*1.8 = 54 upward,
    /// each times fixedDeltaTime.
    /// </summary>
    public float m_jumpForceMultiplier = 25;    // 蹬墙跳用，Start 里乘 1.2
    /// <summary>
    /// Invoked by Forward and Back on every move call, not only when the facing changes.
    /// </summary>
    public MovementEvent m_ForwardEvent;
    public MovementEvent m_BackEvent;
    [System.NonSerialized]
    public player m_player;
    [HideInInspector]
    public bool m_IsInWater;
    [HideInInspector]
    public State m_state;
    [HideInInspector]
    public Face m_face = Face.right;
    [HideInInspector]
    public bool doublejump;                     // 二段跳中
    /// <summary>
    /// BeginDoubleJump sets this to 2; each ground jump while doublejump is set subtracts one.
    /// </summary>
    [HideInInspector]
    public int doublejumpcount;

    JointAnimationMgr m_jointAnimationMgr;
    Rigidbody m_leftLeg, m_rightLeg, m_rightknee, m_leftknee, m_torso, m_hip;
    Rigidbody[] m_rigidbodys;
    /// <summary>
    /// Every x_PunchForce under the player; Do_WallJump takes the wall normal from the first one
    /// that touches a wall.
    /// </summary>
    x_PunchForce[] m_collisionForGround;
    float m_jumptime = 0.3f;
    /// <summary>
    /// It starts equal to the cooldown, so the first jump is allowed at once.
    /// </summary>
    float m_jumptimer;
    /// <summary>
    /// False from a ground jump until the cooldown ends. Jump returns it, and it blocks a wall jump
    /// in the same call.
    /// </summary>
    bool m_flag1 = true;
    Vector3 m_wallnormal;

    /// <summary>
    /// All body parts come from the player's JointAnimationMgr, so the player must have it set up
    /// before this runs.
    /// </summary>
    void Start()
    {
        m_player = GetComponent<player>();
        m_jointAnimationMgr = m_player.m_JointAnimationMgr;
        m_rigidbodys = m_jointAnimationMgr.m_rigids;
        m_collisionForGround = GetComponentsInChildren<x_PunchForce>();
        m_hip = m_jointAnimationMgr.m_hip;
        m_rightknee = m_jointAnimationMgr.m_rightknee;
        m_leftknee = m_jointAnimationMgr.m_leftknee;
        m_leftLeg = m_jointAnimationMgr.m_leftLeg;
        m_rightLeg = m_jointAnimationMgr.m_rightLeg;
        m_torso = m_jointAnimationMgr.m_torso;
        m_jumptimer = m_jumptime;
        // The inspector values are in unscaled units; the real forces are the scaled ones.
        m_Up_Horizon = 5 * m_Up_Horizon;
        m_jumpForceMultiplier = 1.2f * m_jumpForceMultiplier;
    }

    void FixedUpdate()
    {
        m_jumptimer += Time.fixedDeltaTime;
        // Once 0.3 s of physics steps have passed since the last jump, the ground flag is
        // restored.
        if (m_jumptimer >= m_jumptime)
        {
            m_flag1 = true;
        }
    }

    public void BeginDoubleJump()
    {
        doublejump = true;
        doublejumpcount = 2;
    }

    public void EndDoubleJump()
    {
        doublejump = false;
    }

    // 剑仙皮肤：飞剑攻击其他玩家
    public void StartSwordaiAttack(List<player> _player)
    {
        SwordMgr temp = GetComponentInChildren<SwordMgr>();
        if (temp != null)
        {
            temp.StartAccack(_player);
        }
    }

    public void EndSwordaiAttack()
    {
        SwordMgr temp = GetComponentInChildren<SwordMgr>();
        if (temp != null)
        {
            temp.EndAttack();
        }
    }

    void Forward()
    {
        if (m_ForwardEvent != null)
        {
            m_ForwardEvent();
        }
        m_face = Face.right;
        // A 90° turn about Y maps the forward axis (0,0,1) to (1,0,0), so the balance target faces
        // +X.
        m_player.m_BalanceRotation.mTarget.rotation = Quaternion.AngleAxis(90, Vector3.up);
    }

    void Back()
    {
        if (m_BackEvent != null)
        {
            m_BackEvent();
        }
        m_face = Face.left;
        // A 270° turn about Y maps the forward axis to (-1,0,0), so the body faces -X.
        m_player.m_BalanceRotation.mTarget.rotation = Quaternion.AngleAxis(270, Vector3.up);
    }

    void Push(Vector3 dir, float force)
    {
        foreach (Rigidbody r in m_rigidbodys)
        {
            // VelocityChange ignores mass, so every limb gets the same speed change of
            // dir*force*fixedDeltaTime.
            r.AddForce(dir * force * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Called first by the run, jump and crouch commands; the walk commands call Walkfector
    /// instead.
    /// </summary>
    void ResetOutcontrol()
    {
        m_player.m_Outcontrol.ResetPlayer();
        m_player.m_Outcontrol.m_e_check = E_Check.e_yes;
    }

    /// <summary>
    /// 向右移动
    /// </summary>
    public void MoveRight()
    {
        ResetOutcontrol();
        Forward();
        m_jointAnimationMgr.RunAnimation();
        Push(Vector3.right, m_HorizonralexternalForce);
        m_torso.AddForce(-Vector3.right * m_torsoForce, ForceMode.Force);
    }

    /// <summary>
    /// 向左移动
    /// </summary>
    public void MoveLeft()
    {
        ResetOutcontrol();
        Back();
        m_jointAnimationMgr.RunAnimation();
        Push(-Vector3.right, m_HorizonralexternalForce);
        m_torso.AddForce(Vector3.right * m_torsoForce, ForceMode.Force);
    }

    public void WalkLeft()
    {
        Back();
        m_player.m_Outcontrol.Walkfector();
        m_jointAnimationMgr.RunAnimation();
        Push(-Vector3.right, m_HorizonalWalkForce);
        m_torso.AddForce(Vector3.right * m_torsoForce, ForceMode.Force);
    }

    public void WalkRight()
    {
        Forward();
        m_player.m_Outcontrol.Walkfector();
        m_jointAnimationMgr.RunAnimation();
        Push(Vector3.right, m_HorizonalWalkForce);
        m_torso.AddForce(-Vector3.right * m_torsoForce, ForceMode.Force);
    }

    /// <summary>
    /// 跳：冷却中什么都不做；着地（水里、身体检测、膝盖刚离地）就起跳，否则试蹬墙跳
    /// </summary>
    public bool Jump()
    {
        // During the cooldown nothing is applied, and the flag left by the last jump is returned,
        // which is false after a ground jump.
        if (m_jumptimer < m_jumptime)
        {
            return m_flag1;
        }
        ResetOutcontrol();
        // The knee checks need an x_PunchForce on each knee rigidbody.
        if (m_IsInWater || m_player.m_BodyDetect.IsBodyGround()
            || m_leftknee.GetComponent<x_PunchForce>().m_StemEmptyTimer <= stepEmptyTime
            || m_rightknee.GetComponent<x_PunchForce>().m_StemEmptyTimer <= stepEmptyTime)
        {
            PlayJumpEffect(false);
            foreach (Rigidbody r in m_rigidbodys)
            {
                r.AddForce(Vector3.up * m_jumpForce * Time.fixedDeltaTime, ForceMode.Impulse);
            }
            m_flag1 = false;
            m_jumptimer = 0;
            m_player.m_StayStanding.m_gravityFactor = 0f;
            if (doublejump)
            {
                doublejumpcount--;
                // With the count starting at 2, the second ground jump ends the double jump and
                // spawns the effect between the feet.
                if (doublejumpcount == 0)
                {
                    doublejump = false;
                    Vector3 pos = new Vector3(m_hip.position.x, (m_rightLeg.position.y + m_leftLeg.position.y) / 2, m_hip.position.z);
                    GameObject gg = Instantiate(Resources.Load<GameObject>("Prefabs/texiao/PifuTexiao/aixing"), pos, Quaternion.identity);
                    gg.transform.rotation = Quaternion.LookRotation(Vector3.up);
                }
            }
        }

        // m_flag1 is false just after a ground jump, so a ground jump and a wall jump never both
        // fire in one call. The wall jump is only tried when no ground jump happened.
        if (m_flag1 && Do_WallJump())
        {
            m_player.m_StayStanding.m_gravityFactor = 0f;
            PlayJumpEffect(true);
            foreach (Rigidbody r in m_rigidbodys)
            {
                // The outward push depends on BodyDetect; the upward push is always applied.
                if (m_player.m_BodyDetect.mCanJumpWallRebound)
                {
                    r.AddForce(m_wallnormal * m_jumpForceMultiplier * 0.8f * Time.fixedDeltaTime, ForceMode.Impulse);
                }
                r.AddForce(Vector3.up * m_jumpForceMultiplier * 1.8f * Time.fixedDeltaTime, ForceMode.Impulse);
            }
            // The timer restarts but m_flag1 stays true, so a wall jump returns true.
            m_jumptimer = 0;
        }
        return m_flag1;
    }

    void PlayJumpEffect(bool wall)
    {
        // The effect appears at the hip's x and z, at the mean height of the two feet.
        Vector3 pos = new Vector3(m_hip.position.x, (m_rightLeg.position.y + m_leftLeg.position.y) / 2, m_hip.position.z);
        GameObject gg = wall ? xingnengMgr.getMe().createTexiaoJumpWall(pos, Quaternion.identity) : xingnengMgr.getMe().createTexiaoJump(pos, Quaternion.identity);
        if (gg == null)
        {
            return;
        }
        gg.transform.rotation = Quaternion.LookRotation(Vector3.up);
        // The effect points up and is removed after 0.5 s; nothing happens if the effect manager
        // returns null.
        Destroy(gg, 0.5f);
    }

    bool Do_WallJump()
    {
        for (int i = 0; i < m_collisionForGround.Length; i++)
        {
            if (m_collisionForGround[i].IsCollisionWall)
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
        ResetOutcontrol();
        // Zeroes StayStanding's stand-up force so the push down is not undone.
        m_player.m_StayStanding.m_StandUpMultiForce = 0;
        Push(Vector3.down, m_VerticalexternalForce);
    }

    /// <summary>
    /// 往左跳
    /// </summary>
    public void UP_Left()
    {
        ResetOutcontrol();
        Back();
        m_jointAnimationMgr.RunAnimation();
        Jump();
        Push(-Vector3.right, m_Up_Horizon);
    }

    /// <summary>
    /// 往右跳
    /// </summary>
    public void UP_Right()
    {
        ResetOutcontrol();
        Forward();
        m_jointAnimationMgr.RunAnimation();
        Jump();
        Push(Vector3.right, m_Up_Horizon);
    }

    /// <summary>
    /// 往右蹲
    /// </summary>
    public void Down_Right()
    {
        ResetOutcontrol();
        m_player.m_StayStanding.m_StandUpMultiForce = 0;
        Push(Vector3.down, m_Down_Vertical);
        // MoveRight runs ResetOutcontrol again and then adds the run push, so a crouch-run pushes
        // both down and sideways.
        MoveRight();
    }

    /// <summary>
    /// 往左蹲
    /// </summary>
    public void Down_Left()
    {
        ResetOutcontrol();
        m_player.m_StayStanding.m_StandUpMultiForce = 0;
        Push(Vector3.down, m_Down_Vertical);
        MoveLeft();
    }

    // 天使皮肤：向上飞
    public void Fly()
    {
        // At a 0.02 step this is a velocity change of 6000*0.02 = 120 on each rigidbody per call.
        Push(Vector3.up, 6000);
    }

    // 死亡：关掉平衡、站立、行为、输入和身体检测，身体交给物理
    public void Death()
    {
        // The player is fetched here as well, so Death works even before Start has run.
        if (m_player == null)
        {
            m_player = GetComponent<player>();
        }
        if (m_player.m_BalanceRotation != null)
        {
            m_player.m_BalanceRotation.enabled = false;
        }
        if (m_player.m_StayStanding != null)
        {
            m_player.m_StayStanding.enabled = false;
        }
        if (m_player.m_BehaviorControl != null)
        {
            m_player.m_BehaviorControl.enabled = false;
        }
        if (m_player.m_BodyDetect != null)
        {
            m_player.m_BodyDetect.enabled = false;
        }
        // Unlike the components above, m_mobileControl is used without a null check.
        m_player.m_mobileControl.CancelPlayerMoveAbility();
    }
}
