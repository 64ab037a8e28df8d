/*
 * Knocks a ragdoll back when it is hit. Start caches the rigidbodies of the head, neck, torso,
 * hip, legs and knees and takes the knock-back curve from BehaviorControl_4v4, so the Beiji
 * methods only work after Start has run. BeijiHead, BeijiMidBody and BeijiDownBody choose which
 * bodies move. Each scales its base strength by the weapon mode: 0.8 for e_0, 1 for e_1 and 1.5
 * for e_2. Each then starts one DoPunch coroutine per body. The coroutines push their bodies along
 * the hit direction over m_PunchTime seconds, following the curve, and run independently of each
 * other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeijiForce_4v4 : MonoBehaviour {

    /// <summary>
    /// Base knock-back strength. Every DoPunch step multiplies it by the per-body multiplier, the
    /// fixed time step and the curve value.
    /// </summary>
    public float m_PunchForce;                          //控制击退效果的大小
    /// <summary>
    /// Duration of one knock-back in seconds. DoPunch advances its curve time by fixedDeltaTime /
    /// m_PunchTime each step, so 0.5 s with 0.02 s steps gives 25 pushes.
    /// </summary>
    public float m_PunchTime;                           //控制击退时的时间
    /// <summary>
    /// Hidden in the Inspector because Start overwrites it with the curve reference from
    /// BehaviorControl_4v4. DoPunch samples it at t from 0 up to 1.
    /// </summary>
    [HideInInspector]
    public AnimationCurve m_beijiCurve;                 //用来控制击退时候的一个击退曲线

    private BehaviorControl_4v4 m_BehaviorControl;
    private Rigidbody m_hip;                            //玩家腰的刚体头
    private Rigidbody m_head;                           //玩家头部的刚体头
    private Rigidbody m_torse;                          //玩家躯干的刚体头
    private Rigidbody m_Neck;                           //玩家脖子的刚体头
    private Rigidbody m_LeftLeg;
    private Rigidbody m_RightLeg;
    private Rigidbody m_LeftKnee;
    private Rigidbody m_RightKnee;

    private Vector3 m_AttackDir;                        //求出攻击方向
    /// <summary>
    /// Multiplier for mode e_0. With it, a head hit pushes the head at 0.8 * 3 = 2.4 instead of 3.
    /// </summary>
    private float m_ReduceFector = 0.8f;                //减弱系统
    /// <summary>
    /// Multiplier for mode e_2. A head hit then pushes the head at 1.5 * 3 = 4.5, the neck at 3.75,
    /// and the torso and hip at 3.
    /// </summary>
    private float m_AddFactor = 1.5f;                   //加强系数

    // Use this for initialization
    void Start () {
        // Each lookup takes the first child carrying that body-part component. The ragdoll must
        // contain every one of these parts, or the chained GetComponent call throws.
        m_hip = GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
        m_torse = GetComponentInChildren<Torso>().GetComponent<Rigidbody>();
        m_head = GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        m_Neck = GetComponentInChildren<Neck>().GetComponent<Rigidbody>();
        m_LeftLeg = GetComponentInChildren<LeftLeg>().GetComponent<Rigidbody>();
        m_RightLeg = GetComponentInChildren<RightLeg>().GetComponent<Rigidbody>();
        m_LeftKnee = GetComponentInChildren<LeftKnee>().GetComponent<Rigidbody>();
        m_RightKnee = GetComponentInChildren<RightKnee>().GetComponent<Rigidbody>();
        m_BehaviorControl = GetComponent<BehaviorControl_4v4>();
        // The curve reference is taken only once. Assigning a new curve to m_punchcurve later does
        // not reach this component.
        m_beijiCurve = m_BehaviorControl.m_punchcurve;

    }

    /// <summary>
    /// 击打头部Mode
    /// </summary>
    public void BeijiHead(BeijiMode beijiMode, Vector3 vec)
    {
        // Head hits move the upper chain with base multipliers of head 3, neck 2.5, torso 2 and
        // hip 2, each scaled by the mode factor. All four coroutines run in parallel with the same
        // vec. Any other mode does nothing.
        switch (beijiMode)
        {
            //拳击打击到的
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_head, m_ReduceFector * 3f, m_PunchTime,m_beijiCurve,vec));
                StartCoroutine(DoPunch(m_Neck, m_ReduceFector * 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, m_ReduceFector * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, m_ReduceFector * 2f, m_PunchTime, m_beijiCurve, vec));
                break;
            //斧头击打到的
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_head, 3f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_Neck, 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, 2f, m_PunchTime, m_beijiCurve, vec));
                break;
            //锤子击打到的
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_head, m_AddFactor * 3f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_Neck, m_AddFactor * 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, m_AddFactor * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, m_AddFactor * 2f, m_PunchTime, m_beijiCurve, vec));
                break;

            default:
                break;
        }
    }
    public void BeijiMidBody(BeijiMode beijiMode, Vector3 vec)
    {
        // Mid-body hits move only the torso, with base multiplier 3.2. That becomes 2.56 for e_0
        // and 4.8 for e_2.
        switch (beijiMode)
        {
            //拳击打击到的
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_torse, m_ReduceFector * 3.2f, m_PunchTime,m_beijiCurve,vec));
                break;

            //斧头击打到的
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_torse, 3.2f, m_PunchTime, m_beijiCurve, vec));
                break;

            //锤子击打到的
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_torse, m_AddFactor * 3.2f, m_PunchTime, m_beijiCurve, vec));
                break;

            default:
                break;
        }
    }

    public void BeijiDownBody(BeijiMode beijiMode, Vector3 vec)
    {
        // Low hits push the hip at 2 and each leg and knee at 1 before the mode factor. For e_2
        // these become 3 and 1.5.
        switch (beijiMode)
        {
            //拳击打击到的
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_hip, m_ReduceFector * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                break;

            //斧头击打到的
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_hip, 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, 1f, m_PunchTime, m_beijiCurve, vec));
                break;

            //锤子击打到的
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_hip, m_AddFactor * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Loops over fixed steps until t reaches 1. The first push comes after the first
    /// WaitForFixedUpdate, not at once. A timeToPunch of zero makes t infinite after one step, so
    /// only one push is applied.
    /// </summary>
    public IEnumerator DoPunch(Rigidbody rig, float multiplier,float timeToPunch,AnimationCurve curve,Vector3 vec)
    {
        float t = 0f;
        while (t < 1f)
        {
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime / timeToPunch;
            // Only x and y of the hit direction are kept, and the result is normalized, so the
            // length of vec does not matter. A vec with no x or y part gives no push.
            Vector3 _vec = new Vector3(vec.x, vec.y, 0);//Z轴不需要移动
            // VelocityChange ignores mass. For example, with m_PunchForce 100, multiplier 3, a
            // 0.02 s step and a curve value of 1, the body gains 6 units of speed in that step.
            rig.AddForce(_vec.normalized * Time.fixedDeltaTime * multiplier * m_PunchForce * curve.Evaluate(t), ForceMode.VelocityChange);
            // The body's whole velocity, not just the knock-back, is cut to 65% every step while
            // the coroutine runs. Overlapping hits on one body therefore damp it more.
            rig.velocity *= 0.65f;
        }

    }


}
