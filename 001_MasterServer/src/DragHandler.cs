/*
 * Each frame, eases one rigidbody's drag and angular drag back toward the values read at Start,
 * and caps them at the configured maxima. While in water, drag is reset to 1.5 times its start
 * value; when the owning player is dead, drag is 0.
 */
using UnityEngine;

/// <summary>
/// 阻力处理器（大乱斗）：掉进水里阻力变大，阻力和角阻力超过上限时截断，之后慢慢恢复到初始值；角色死亡时阻力为 0
/// </summary>
public class DragHandler : MonoBehaviour
{
    public float m_MaxDrag = 20f;	//最大阻力
    public float m_AngularDrag = 30f;	//最大角阻力
    public float m_DragReplyRate = 0.4f;	//恢复速度
    public float m_AngleDragReplyRate = 0.5f;	//角阻力恢复速度
    [HideInInspector]
    public bool m_IsFallInWater;	//是否掉进水里阻力变大
    float m_startAngularDrag;
    float m_startDrag;
    float m_Dragfactor = 1.5f;	//水中阻力相对初始阻力的倍数
    Rigidbody m_rig;
    player m_player;

    void Start()
    {
        m_rig = GetComponent<Rigidbody>();
        if (!m_rig)
            return;
        m_startAngularDrag = m_rig.angularDrag;
        m_startDrag = m_rig.drag;
    }

    void Update()
    {
        if (!m_rig)
            return;
        // The owner is looked up on the root and retried every frame until found.
        if (m_player == null)
            m_player = transform.root.GetComponent<player>();
        // This runs before the decay, so in water the drag stays just under 1.5 times the start
        // value.
        if (m_IsFallInWater)
            m_rig.drag = m_Dragfactor * m_startDrag;
        if (m_player != null && m_player.isDead())
        {
            m_rig.drag = 0f;
            return;
        }
        // Max keeps the upper bound at or above the start value, so the clamp range never inverts.
        // For example, start 1, current 5, 0.4*0.02 of decay gives 4.992.
        m_rig.drag = Mathf.Clamp(m_rig.drag - m_DragReplyRate * Time.deltaTime, m_startDrag, Mathf.Max(m_MaxDrag, m_startDrag));
        m_rig.angularDrag = Mathf.Clamp(m_rig.angularDrag - m_AngleDragReplyRate * Time.deltaTime, m_startAngularDrag, Mathf.Max(m_AngularDrag, m_startAngularDrag));
    }
}
