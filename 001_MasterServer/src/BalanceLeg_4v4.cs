/*
 * Pushes a ragdoll's two upper leg bodies and two knee bodies apart along the world z axis
 * whenever the legs come too close, so the fighter keeps a wide stance. Start caches those
 * rigidbodies, the hip and the leg width from the owning Player_4v4's joint manager. Update then
 * measures the gap every frame and pushes the two sides in opposite z directions, with the facing
 * reported by the movement component deciding which side goes to +z.
 */
using UnityEngine;

/// <summary>
/// 腿部平衡逻辑脚本
/// </summary>
public class BalanceLeg_4v4 : MonoBehaviour
{
    /// <summary>
    /// 玩家类信息
    /// </summary>
    public Player_4v4 mplayer;

    /// <summary>
    /// Scale of the balancing push; Update divides it by the current gap between the legs, so
    /// closer legs get a larger push.
    /// </summary>
    public float mBalanceForceInfector = 100;
    private Rigidbody mrightLeg;
    private Rigidbody mleftLeg;
    private Rigidbody mrightknee;
    private Rigidbody mleftknee;
    private Rigidbody hip;
    private float mLegweith;//腿的宽度
    private float mLegsDistance;//腿之间的距离
    private float _minDistance;//左右脚之间的最小距离阈值
    private C_Movement_4v4 mc_movement;//人物移动类
    private JointAnimationMgr_4v4 mjointAnimationMgr;//角色身体脚本


    private void Start()
    {
        mplayer = this.GetComponent<Player_4v4>();

        mjointAnimationMgr = mplayer.m_JointAnimationMgr;
        mc_movement = mplayer.m_Movement;
        mrightLeg = mjointAnimationMgr.m_rightLeg;
        hip = mjointAnimationMgr.m_hip;
        mleftLeg = mjointAnimationMgr.m_leftLeg;
        mLegweith = mleftLeg.transform.localScale.x;
        mrightknee = mjointAnimationMgr.m_rightknee;
        mleftknee = mjointAnimationMgr.m_leftknee;
        _minDistance = 0.045f;
    }

    private void Update()
    {
        //腿根部距离
        mLegsDistance = Vector3.Distance(mrightLeg.transform.position, mleftLeg.transform.position);
        // Triggers when the gap left over after one leg's width is under 0.045; a gap of 0.14 with
        // a width of 0.1 leaves 0.04 and triggers.
        if (mLegsDistance - mLegweith < _minDistance)
        {
            // The push is the factor divided by the gap, minus the width: 100 / 0.14 - 0.1 ≈
            // 714.2, applied as an instant velocity change on every frame the legs stay too close.
            if (mc_movement.m_face == Face.left)
            {
                //上身平衡用左右腿
                mrightLeg.AddForce(Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                mleftLeg.AddForce(-Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                //腿
                mrightknee.AddForce(Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                mleftknee.AddForce(-Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
            }
            else if(mc_movement.m_face == Face.right)
            {
                //上身平衡用左右腿
                mrightLeg.AddForce(-Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                mleftLeg.AddForce(Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                //腿
                mrightknee.AddForce(-Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
                mleftknee.AddForce(Vector3.forward * (mBalanceForceInfector / mLegsDistance - mLegweith), ForceMode.VelocityChange);
            }
        }

    }
}
