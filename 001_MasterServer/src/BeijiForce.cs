/*
 * Pushes a ragdoll's body parts when it is hit. Each public Beiji method picks the rigidbodies for
 * the struck zone and a strength for the hit mode, then starts one DoPunch coroutine per body
 * part, and these run side by side over the same duration and curve. Start must run first, since
 * it looks up every rigidbody and takes the force curve from BehaviorControl. Strength per mode is
 * a base weight times 0.8 for e_0, times 1 for e_1 and times 1.5 for e_2.
 */
using System.Collections;
using UnityEngine;

public class BeijiForce : MonoBehaviour
{
    /// <summary>
    /// 被击力度
    /// </summary>
    public float m_PunchForce;

    /// <summary>
    /// 被冲击时间
    /// </summary>
    public float m_PunchTime;

    /// <summary>
    /// 减力系数
    /// </summary>
    private float m_ReduceFector = 0.8f;

    /// <summary>
    /// 加力系数
    /// </summary>
    private float m_AddFactor = 1.5f;

    /// <summary>
    /// 曲线
    /// </summary>
    [HideInInspector]
    public AnimationCurve m_beijiCurve;

    /// <summary>
    /// 人行为
    /// </summary>
    private BehaviorControl m_BehaviorControl;

    /// <summary>
    /// 胯部刚体
    /// </summary>
    private Rigidbody m_hip;
    /// <summary>
    /// Filled in Start from the children carrying the matching part components; these are the only
    /// bodies the punch methods push.
    /// </summary>
    private Rigidbody m_head;
    private Rigidbody m_torse;
    private Rigidbody m_Neck;
    private Rigidbody m_LeftLeg;
    private Rigidbody m_RightLeg;
    private Rigidbody m_LeftKnee;
    private Rigidbody m_RightKnee;

    /// <summary>
    /// 攻击方向
    /// </summary>
    private Vector3 m_AttackDir;

    // Use this for initialization
    void Start()
    {
        m_hip = this.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();
        m_torse = this.GetComponentInChildren<Torso>().GetComponent<Rigidbody>();
        m_head = this.GetComponentInChildren<Head>().GetComponent<Rigidbody>();
        m_Neck = this.GetComponentInChildren<Neck>().GetComponent<Rigidbody>();
        m_LeftLeg = this.GetComponentInChildren<LeftLeg>().GetComponent<Rigidbody>();
        m_RightLeg = this.GetComponentInChildren<RightLeg>().GetComponent<Rigidbody>();
        m_LeftKnee = this.GetComponentInChildren<LeftKnee>().GetComponent<Rigidbody>();
        m_RightKnee = this.GetComponentInChildren<RightKnee>().GetComponent<Rigidbody>();
        m_BehaviorControl = this.GetComponent<BehaviorControl>();
        // This replaces whatever curve was set on this component with BehaviorControl's
        // m_punchcurve, so every punch follows that curve.
        m_beijiCurve = m_BehaviorControl.m_punchcurve;
    }

    /// <summary>
    /// 被击之后头部受力
    /// </summary>
    public void BeijiHead(BeijiMode beijiMode, Vector3 vec)
    {
        // A head hit spreads the push down the spine with falling weights: head 3, neck 2.5, torso
        // and hip 2. In e_0 the head gets 0.8 × 3 = 2.4, and in e_2 it gets 1.5 × 3 = 4.5.
        switch (beijiMode)
        {
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_head, m_ReduceFector * 3, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_Neck, m_ReduceFector * 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, m_ReduceFector * 2, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, m_ReduceFector * 2, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_head, 3, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_Neck, 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, 2, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, 2, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_head, m_AddFactor * 3, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_Neck, m_AddFactor * 2.5f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_torse, m_AddFactor * 2, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_hip, m_AddFactor * 2, m_PunchTime, m_beijiCurve, vec));
                break;
        }
    }

    /// <summary>
    /// 胸部受力
    /// </summary>
    public void BeijiMidBody(BeijiMode beijiMode, Vector3 vec)
    {
        // A chest hit moves only the torso, with a base weight of 3.2, which becomes 2.56 in e_0.
        switch (beijiMode)
        {
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_torse, m_ReduceFector * 3.2f, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_torse, 3.2f, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_torse, m_AddFactor * 3.2f, m_PunchTime, m_beijiCurve, vec));
                break;
        }
    }

    /// <summary>
    /// 下身受力
    /// </summary>
    public void BeijiDownBody(BeijiMode beijiMode, Vector3 vec)
    {
        // A lower-body hit pushes the hip at weight 2 and both legs and both knees at 1 each,
        // scaled by the same mode factors.
        switch (beijiMode)
        {
            case BeijiMode.e_0:
                StartCoroutine(DoPunch(m_hip, m_ReduceFector * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, m_ReduceFector * 1f, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_1:
                StartCoroutine(DoPunch(m_hip, 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, 1f, m_PunchTime, m_beijiCurve, vec));
                break;
            case BeijiMode.e_2:
                StartCoroutine(DoPunch(m_hip, m_AddFactor * 2f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftLeg, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightLeg, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_LeftKnee, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                StartCoroutine(DoPunch(m_RightKnee, m_AddFactor * 1f, m_PunchTime, m_beijiCurve, vec));
                break;
        }
    }

    /// <summary>
    /// Runs over timeToPunch seconds of physics steps. Each step t grows by fixedDeltaTime /
    /// timeToPunch, so 0.5 s with 0.02 s steps takes 25 steps to reach 1, and the loop ends only if
    /// timeToPunch is positive. Each step adds an acceleration along vec, scaled by the step time,
    /// the multiplier, m_PunchForce and the curve at t.
    /// </summary>
    public IEnumerator DoPunch(Rigidbody rig, float multiplier, float timeToPunch, AnimationCurve curve, Vector3 vec)
    {
        float t = 0.0f;
        while (t < 1)
        {
            // The wait comes before the push, so the first force lands one physics step after the
            // coroutine starts and the curve is never read at t = 0.
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime / timeToPunch;
            // Only the x–y direction counts. If vec has no x or y part, the normalized vector is
            // zero and no force is added, though damping still runs.
            Vector3 _vec = new Vector3(vec.x, vec.y, 0);
            rig.AddForce(_vec.normalized * Time.fixedDeltaTime * multiplier * m_PunchForce * curve.Evaluate(t), ForceMode.Acceleration);
            // Each step keeps only 65 % of the velocity, so overlapping punches on one body
            // compound: two at once leave 0.65 × 0.65 ≈ 42 % per step.
            rig.velocity *= 0.65f;
        }
    }
}
