/*
 * Each frame, pulls a rigidbody's drag and angular drag back toward their starting values after
 * something raises them. Values above m_MaxDrag or m_AngularDrag are clamped first, then lowered
 * by the reply rates per second and floored at the start values. In water the drag is forced to
 * 1.5 times the starting drag every frame, and a dead player gets zero drag, which overrides the
 * water value.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 阻力处理器
/// 角色操控旋转时
/// 主角的阻力和角阻力变化
/// 角色水阻力变化
/// </summary>
public class DragHandler_4v4 : MonoBehaviour
{
	public float m_MaxDrag = 20f;	//最大阻力
	public float m_AngularDrag = 30f;	//最大角阻力
	public float m_DragReplyRate = 0.4f;	//恢复速度
	public float m_AngleDragReplyRate = 0.5f;	//角阻力恢复速度
	[HideInInspector]
	public float m_startAngularDrag;	//初始角阻力
	[HideInInspector]
	public float m_startDrag;	//初始阻力
	float m_Dragfactor = 1.5f;	//水中阻力相对初始阻力的倍数
	float m_TargetWaterDrag;	//进入水中的目标水阻力
	[HideInInspector]
	public bool m_IsFallInWater;	//是否掉进水里阻力变大
	Rigidbody m_rig;
	Player_4v4 m_player;	//玩家本体

	void Start ()
	{
		m_rig = GetComponent<Rigidbody> ();
		m_startAngularDrag = m_rig.angularDrag;
		m_startDrag = m_rig.drag;
		m_TargetWaterDrag = m_Dragfactor * m_rig.drag;
	}

	void Update ()
	{
		
		if (!m_rig) {
			return;
		}
		if (m_player == null) {
			m_player = transform.root.GetComponent<Player_4v4> ();
		}
		if (m_IsFallInWater) {
			m_rig.drag = m_TargetWaterDrag;
		}
		if (m_player.m_bIsPlayerDeath) {
			m_rig.drag = 0f;
			return;
		}
		// Example: drag raised to 25 with a start of 1 is cut to 20, then falls 0.4 per second and
		// reaches 1 after about 47.5 seconds.
		if (m_rig.drag > m_MaxDrag) {
			m_rig.drag = m_MaxDrag;
		}
		if (m_rig.angularDrag > m_AngularDrag) {
			m_rig.angularDrag = m_AngularDrag;
		}
		if (m_rig.drag > m_startDrag) {
			m_rig.drag -= m_DragReplyRate * Time.deltaTime;
		}
		if (m_rig.angularDrag > m_startAngularDrag) {
			m_rig.angularDrag -= m_AngleDragReplyRate * Time.deltaTime;
		}
		if (m_rig.drag < m_startDrag) {
			m_rig.drag = m_startDrag;
		}
		if (m_rig.angularDrag < m_startAngularDrag) {
			m_rig.angularDrag = m_startAngularDrag;
		}
	}
}
