/*
 * Shows an aiming beam with a Spine animation. It waits 0.5 s after Awake, then each frame casts
 * two edge rays forward, draws the line to the nearer hit, and moves a particle effect and
 * m_Aimpos to that point. The open and close methods toggle the whole object and restart the
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Space_baseAim : MonoBehaviour
{
    [HideInInspector] public LineRenderer m_lineRenderer;//线性渲染器  
    [HideInInspector] public Vector3 m_Aimpos = Vector3.zero;//击中位置
    public SkeletonAnimation m_SpineAnimation;
    public ParticleSystem m_particleSystem;

    private float m_Width;
    private bool m_shootLaser = false;

    private void Awake()
    {
        m_lineRenderer = GetComponentInChildren<LineRenderer>();
        m_Width = m_lineRenderer.startWidth;
        m_particleSystem.gameObject.SetActive(false);
        // The 0.5 s delay runs only once, because Awake runs once. Reopening the object later does
        // not delay the beam again.
        Invoke("StartShootLaser", 0.5f);

    }
    public void Update()
    {
        ShootLaser();
    }

    /// <summary>
    /// 设置激光射击
    /// </summary>
    public void ShootLaser()
    {
        // Before StartShootLaser has run, the line keeps whatever positions it already had.
        if (!m_shootLaser)//没到射击时间返回
        {
            return;
        }

        List<RaycastHit> raycastHitN = new List<RaycastHit>();//射线检测到的碰撞点
        ShootRay(transform.position + transform.right * m_Width / 2, transform.forward, raycastHitN);
        ShootRay(transform.position - transform.right * m_Width / 2, transform.forward, raycastHitN);

        RaycastHit raycastHit = MinDisRaycasthit(raycastHitN);//找到最近的碰撞点

        m_lineRenderer.SetPosition(0, this.transform.position);
        m_lineRenderer.SetPosition(1, this.transform.position + this.transform.forward * raycastHit.distance);
        m_Aimpos = this.transform.position + this.transform.forward * raycastHit.distance;
        m_particleSystem.transform.position = m_Aimpos;
    }


    //返回射线碰撞点      
    public void ShootRay(Vector3 Position, Vector3 Direction, List<RaycastHit> raycastHitN)
    {
        Ray ray = new Ray(Position, Direction);
        RaycastHit raycastHit;
        // The rays reach 100 units on layers 8 and 11. No trigger option is passed, so whether
        // triggers block them follows the physics default.
        if (Physics.Raycast(ray, out raycastHit, 100, 1 << 8 | 1 << 11))
        {
            raycastHitN.Add(raycastHit);
        }
    }

    //找到最近的碰撞点
    public RaycastHit MinDisRaycasthit(List<RaycastHit> raycastHitN)
    {
        // With no hits, the distance stays 10000 and the line and m_Aimpos are placed 10000 units
        // ahead.
        RaycastHit mindis = new RaycastHit();
        mindis.distance = 10000f;
        for (int i = 0; i < raycastHitN.Count; i++)
        {
            if (raycastHitN[i].distance < mindis.distance)
            {
                mindis = raycastHitN[i];

            }
        }
        return mindis;
    }

    /// <summary>
    /// Clearing tracks and resetting to the setup pose before playing track 0 once makes the
    /// animation restart from its first frame.
    /// </summary>
    public void ResetAnimation()
    {
        m_SpineAnimation.state.ClearTracks();
        m_SpineAnimation.skeleton.SetToSetupPose();
        m_SpineAnimation.state.SetAnimation(0, "xiantiao", false);
    }

    public void CloseAnimation()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The object is activated before the reset so the Spine component can run on it.
    /// </summary>
    public void OpenAnimation()
    {
        gameObject.SetActive(true);
        ResetAnimation();
    }

    /// <summary>
    /// 开启激光射击
    /// </summary>
    void StartShootLaser()
    {
        m_shootLaser = true;
        m_particleSystem.gameObject.SetActive(true);
    }
}
