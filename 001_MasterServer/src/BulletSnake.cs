/*
 * Applies one instant velocity change along m_direction at start, then removes only this script,
 * so the object keeps moving under physics alone.
 */
using UnityEngine;

public class BulletSnake : BulletBase
{
    public override void Start()
    {
        base.Start();
        Fly();
        Destroy(this);
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed, ForceMode.VelocityChange);
    }
}
