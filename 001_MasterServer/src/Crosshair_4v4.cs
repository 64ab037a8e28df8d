/*
 * Draws an aim line from the missile outlet with the LineRenderer on every physics step. If the
 * weapon has no behavior control or player, or that player cannot be controlled, both ends
 * collapse onto the outlet so the line has no length.
 */
using UnityEngine;

public class Crosshair_4v4 : MonoBehaviour
{
    public Transform m_MissileOuter;
    HotWeapon_4v4 m_hotWeapon;
    LineRenderer m_lineRenderer;
    void Start()
    {

        m_hotWeapon = GetComponent<HotWeapon_4v4>();
        m_lineRenderer = GetComponent<LineRenderer>();
    }

    void FixedUpdate()
    {
        if (!m_hotWeapon.m_behaviorControl || !m_hotWeapon.m_behaviorControl.m_player || !m_hotWeapon.m_behaviorControl.m_player.canControl())
        {
            m_lineRenderer.SetPosition(0, m_MissileOuter.position);
            m_lineRenderer.SetPosition(1, m_MissileOuter.position);
            return;
        }
        // Forward is flattened to the XY plane. The line ends at the first raycast hit, or else at
        // 100 times this flattened vector past the outlet.
        Vector3 vector = new Vector3(m_MissileOuter.forward.x, m_MissileOuter.forward.y, 0);
        Ray ray = new Ray(m_MissileOuter.position, vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            m_lineRenderer.SetPosition(0, m_MissileOuter.position);
            m_lineRenderer.SetPosition(1, hit.point);
        }
        else
        {
            m_lineRenderer.SetPosition(0, m_MissileOuter.position);
            m_lineRenderer.SetPosition(1, m_MissileOuter.position + vector * 100);
        }
    }
}
