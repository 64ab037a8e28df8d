/*
 * A projectile pushed once along m_direction at start. A coroutine grows its Y and Z scale by 0.1
 * per frame up to 1.25, leaving X unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxBullet : BulletBase
{
    public override void Start()
    {
        base.Start();
        StartCoroutine(Scale());
        Fly();
    }

    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed, ForceMode.Acceleration);
    }

    IEnumerator Scale()
    {
        while (transform.localScale.y < 1.25f)
        {
            var valve = transform.localScale.y + 0.1f;
            // For example, from 1.2 the next value 1.3 is clamped to 1.25, which also ends the
            // loop.
            if (valve > 1.25)
            {
                valve = 1.25f;
            }
            transform.localScale = new Vector3(transform.localScale.x, valve, valve);
            yield return null;
        }
    }
}
