/*
 * Rotates the object about its local forward axis by m_RotateSpeed degrees each fixed step. It
 * either spins steadily in the m_RotateDir direction or, when m_IsRock is set, swings back and
 * forth around its starting rotation.
 */
using UnityEngine;

public class LaserRotate : MonoBehaviour
{
    public E_RotateDir m_RotateDir;
    public float m_RotateSpeed = 0.1f;
    public float m_RotateAngle = 60;
    public bool m_IsRock;

    Quaternion m_FirstAngle;
    bool m_isBack = false;

    void Start()
    {

        m_FirstAngle = transform.rotation;
        if (m_RotateDir == E_RotateDir.右)
        {
            // E_RotateDir.右 makes the swing begin in the positive direction.
            m_isBack = true;
        }
    }

    void FixedUpdate()
    {
        if (m_IsRock)
        {
            RockRotate();
        }
        else
        {
            NoRockRotate();
        }
    }

    /// <summary>
    /// 不摇摆的旋转
    /// </summary>
    public void NoRockRotate()
    {
        if (m_RotateDir == E_RotateDir.左)
            transform.Rotate(-Vector3.forward * m_RotateSpeed);
        else
            transform.Rotate(Vector3.forward * m_RotateSpeed);
    }

    /// <summary>
    /// 摇摆的旋转
    /// </summary>
    public void RockRotate()
    {
        if (!m_isBack)
        {
            transform.Rotate(-Vector3.forward * m_RotateSpeed);
            // Turns back once the angle from the start reaches m_RotateAngle. With 60, it swings
            // to 60° on one side, then back through the start to 60° on the other.
            if (Quaternion.Angle(m_FirstAngle, transform.rotation) < m_RotateAngle)
            {
                return;
            }
            m_isBack = true;
        }
        else
        {
            transform.Rotate(Vector3.forward * m_RotateSpeed);
            if (Quaternion.Angle(transform.rotation, m_FirstAngle) < m_RotateAngle)
            {
                return;
            }
            m_isBack = false;
        }
    }

}
