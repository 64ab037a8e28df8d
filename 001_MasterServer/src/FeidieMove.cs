/*
 * Moves a rigidbody with gravity turned off in the x/y plane. The setters store direction signs, a
 * speed scale and the small-move mode, and each physics step blends the velocity toward direction
 * times speed.
 */
using UnityEngine;

/// <summary>
/// 飞碟移动：在 x/y 平面按操控方向给刚体速度（不受重力）；主炮发射时变为小幅移动，速度可再乘系数
/// </summary>
public class FeidieMove : MonoBehaviour
{
    public float m_Speed = 8f;
    public float m_SmallSpeed = 3f;
    public float m_Accelerate = 10f;    //速度跟随快慢

    int m_horDir;
    int m_verDir;
    float m_speedScale = 1f;
    bool m_isSmallMove;
    Rigidbody m_rig;

    void Start()
    {
        m_rig = GetComponent<Rigidbody>();
        if (m_rig)
            m_rig.useGravity = false;
    }

    void FixedUpdate()
    {
        if (!m_rig)
            return;
        float speed = (m_isSmallMove ? m_SmallSpeed : m_Speed) * m_speedScale;
        // The direction is not normalised, so diagonal input of (1,1) moves at √2 times the speed.
        Vector3 target = new Vector3(m_horDir, m_verDir, 0f) * speed;
        // The blend fraction is 10*0.02 = 0.2, so each step closes a fifth of the gap; z velocity
        // is also pulled toward 0.
        m_rig.velocity = Vector3.Lerp(m_rig.velocity, target, Mathf.Clamp01(m_Accelerate * Time.fixedDeltaTime));
    }

    public void SetHorFlyDir(int dir)
    {
        m_horDir = dir;
    }

    public void SetVerFlyDir(int dir)
    {
        m_verDir = dir;
    }

    public void ChangeSpeedScale(float scale)
    {
        m_speedScale = scale;
    }

    public void SetSmallMove()
    {
        m_isSmallMove = true;
    }

    public void SetNormolMove()
    {
        m_isSmallMove = false;
    }
}
