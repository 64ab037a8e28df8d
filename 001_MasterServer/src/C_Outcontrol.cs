/*
 * Records the player's baseline movement, step and leg-force values, scales them down when the
 * player is in a slow zone, and writes the baseline back on reset. Init must run after the
 * player's JointAnimationMgr, C_Movement and StepChangeControl exist, because it caches them and
 * then snapshots their current values through InitPlayer. Walkfector applies its reduction once,
 * using m_e_check as the gate, while Slow applies a wider reduction on every call. ResetPlayer
 * restores from the snapshot, so the snapshot must hold the unreduced values.
 */
using UnityEngine;

public class C_Outcontrol 
{

    public Ice m_ice;

    /// <summary>
    /// Gate for Walkfector: e_yes means its reduction may still be applied, and e_no means it
    /// already has been.
    /// </summary>
    public E_Check m_e_check;


    player m_player;

    //胶囊体和刚体
    private Rigidbody[] m_rigids;

    //玩家的移动
    private C_Movement m_c_movement;
    //步态控制
    private StepChangeControl m_stepControl;
    //两条腿的动画信息
    private JointAnimationsInfo m_jointAnimationInfo_left,m_jointAnimationInfo_right;

    private JointAnimationMgr m_jointAnimation;

    /// <summary>
    /// Baselines filled by InitPlayer and copied back by ResetPlayer; only the left leg's
    /// multipliers are captured, and they are used for both legs.
    /// </summary>
    float m_initial_HorizonralexternalForce, m_initial_vertiaclexternalForce, initial_switchTime, 
        initial_LegAngle, initial_backForceMultiplier, initial_forwardForceMultiplier,initial_jumpForce;


    //外部因素
    float externalForce, inertiaTimer, inertiaTime = 2;



    public C_Outcontrol(player player)
    {
        m_player = player; 
    }

    /// <summary>
    /// References must be cached before InitPlayer runs, because InitPlayer reads every value
    /// through them.
    /// </summary>
    public void Init()
    {
        m_jointAnimation = m_player.m_JointAnimationMgr;
        m_c_movement = m_player.m_Movement;
        m_stepControl = m_player.m_StepChangeControl;

        // Each leg's animation data comes from the C_JointAnimation on that leg's rigidbody
        // object.
        m_jointAnimationInfo_left = m_jointAnimation.m_leftLeg.GetComponent<C_JointAnimation>().animatioinInfo;
        m_jointAnimationInfo_right = m_jointAnimation.m_rightLeg.GetComponent<C_JointAnimation>().animatioinInfo;

        
        
        m_rigids = m_jointAnimation.m_rigids;

        m_e_check = E_Check.e_yes;


        InitPlayer();
    }


    //实际参数
    public void Slow()
    {
        m_c_movement.m_HorizonralexternalForce *= 0.1f;//最大移动速度
        m_c_movement.m_jumpForce *= 0.2f;//跳跃高度
        m_stepControl.m_switchTime *= 1f;//变向时间
        m_stepControl.m_LegAngle *= 0.5f;//腿张开角度
        m_jointAnimationInfo_left.backForceMultiplier *= 0.2f;//左腿后退力
        m_jointAnimationInfo_left.forwardForceMultiplier *= 0.2f;//左腿前进力
        m_jointAnimationInfo_right.backForceMultiplier *= 0.15f;//右腿后退力
        m_jointAnimationInfo_right.forwardForceMultiplier *= 0.15f;//右腿前进力
    }

    //初始化参数
    public void InitPlayer()
    {
        // Calling this after a reduction would make the reduced values the new baseline, and
        // ResetPlayer would then restore them.
        m_initial_HorizonralexternalForce = m_c_movement.m_HorizonralexternalForce;
        m_initial_vertiaclexternalForce   = m_c_movement.m_VerticalexternalForce;
        initial_jumpForce = m_c_movement.m_jumpForce;
        initial_switchTime = m_stepControl.m_switchTime;
        initial_LegAngle = m_stepControl.m_LegAngle;
        initial_backForceMultiplier = m_jointAnimationInfo_left.backForceMultiplier;
        initial_forwardForceMultiplier = m_jointAnimationInfo_left.forwardForceMultiplier;
    }

    //重置默认参数
    public void ResetPlayer()
    {
        m_c_movement.m_HorizonralexternalForce = m_initial_HorizonralexternalForce;
        m_c_movement.m_VerticalexternalForce = m_initial_vertiaclexternalForce;
        m_c_movement.m_jumpForce = initial_jumpForce;
        m_stepControl.m_switchTime = initial_switchTime;
        m_stepControl.m_LegAngle = initial_LegAngle;
        m_jointAnimationInfo_left.backForceMultiplier = initial_backForceMultiplier;
        m_jointAnimationInfo_left.forwardForceMultiplier = initial_forwardForceMultiplier;
        m_jointAnimationInfo_right.backForceMultiplier = initial_backForceMultiplier;
        m_jointAnimationInfo_right.forwardForceMultiplier = initial_forwardForceMultiplier;
    }

    //玩家进入缓慢区域
    public void Walkfector()
    {

        // Repeated calls while still marked e_no return here, so the factors are not compounded: a
        // leg angle of 40 becomes 20 once, not 10.
        if (m_e_check == E_Check.e_no)
            return;

        m_e_check = E_Check.e_no;

        m_stepControl.m_switchTime *= 1f;//变向时间
        m_stepControl.m_LegAngle *= 0.5f;//腿张开角度
        // The left leg keeps 20% of its force and the right leg 15%, so the two legs are weakened
        // unequally.
        m_jointAnimationInfo_left.backForceMultiplier *= 0.2f;//左腿后退力
        m_jointAnimationInfo_left.forwardForceMultiplier *= 0.2f;//左腿前进力
        m_jointAnimationInfo_right.backForceMultiplier *= 0.15f;//右腿后退力
        m_jointAnimationInfo_right.forwardForceMultiplier *= 0.15f;//右腿前进力
    }

}
