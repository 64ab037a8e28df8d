/*
 * Draws a client-side aiming line from the missile outlet on every physics step, using the sibling
 * HotWeapon and LineRenderer. While a controllable player holds the weapon, the line runs to the
 * first raycast hit, or 100 units out if nothing is hit. Otherwise both ends sit on the outlet,
 * which collapses the line. The server skips all of this.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour
{
    /// <summary>
    /// 导弹出口
    /// </summary>
    public Transform m_MissileOuter;
    //激光枪
    HotWeapon m_hotWeapon;

    LineRenderer m_lineRenderer;

    void Start()
    {
        m_hotWeapon = this.GetComponent<HotWeapon>();
        m_lineRenderer = this.GetComponent<LineRenderer>();
    }

    void FixedUpdate()
    {
        if (CommonConstants.isServer) return;

        if (m_hotWeapon.m_IsPlayerHand && m_hotWeapon.m_behaviorControl != null && m_hotWeapon.m_behaviorControl.m_player != null &&
            m_hotWeapon.m_behaviorControl.m_player.canControl())
        {
            // The forward's z is dropped so the ray stays in the XY plane. v is not renormalized,
            // so the 100-unit fallback gets shorter when the outlet tilts in z.
            Vector3 v = new Vector3(m_MissileOuter.forward.x, m_MissileOuter.forward.y, 0);

            Ray ray = new Ray(m_MissileOuter.position, v);

            RaycastHit hitinfo;
            if (Physics.Raycast(ray, out hitinfo))
            {
                m_lineRenderer.SetPosition(0, m_MissileOuter.position);
                m_lineRenderer.SetPosition(1, hitinfo.point);
            }
            else
            {
                m_lineRenderer.SetPosition(0, m_MissileOuter.position);
                m_lineRenderer.SetPosition(1, m_MissileOuter.position + v * 100);
            }
        }
        else
        {
            m_lineRenderer.SetPosition(0, m_MissileOuter.position);
            m_lineRenderer.SetPosition(1, m_MissileOuter.position);
        }
    }


}
