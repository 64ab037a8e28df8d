/*
 * Swings a wing back and forth around m_arroundPos about the world up axis, using hysteresis. The
 * swing direction flips to one way when the angle between the wing's -right and the anchor's
 * backward direction goes over 45 degrees. It flips back when that angle drops under 15 degrees,
 * and between the two it keeps its current direction. Left and right wings use opposite signs, so
 * the two wings mirror each other.
 */
using UnityEngine;

public class WingsShake : MonoBehaviour
{
    public Transform m_arroundPos;
    public bool m_leftWing;
    public float m_ShakeSpeed;
    Vector3 m_StandardDir;
    bool flag;
    void Update()
    {
        bool isLeft = true;

        //获悉绕的point
        m_StandardDir = -m_arroundPos.forward;

        if (!m_leftWing)
        {
            // Example: at 50 degrees flag turns on, and the right wing turns +m_ShakeSpeed degrees
            // per second until the angle falls under 15.
            if (Vector3.Angle(-transform.right, m_StandardDir) > 45)
            {
                flag = true;
            }
            if (Vector3.Angle(-transform.right, m_StandardDir) < 15)
            {
                flag = false;
            }

            if (flag)
            {
                transform.RotateAround(m_arroundPos.position, Vector3.up, m_ShakeSpeed * Time.deltaTime);
            }
            else if (!flag)
            {
                transform.RotateAround(m_arroundPos.position, Vector3.up, -m_ShakeSpeed * Time.deltaTime);
            }
        }
        else if (m_leftWing == isLeft)
        {
            if (Vector3.Angle(-transform.right, m_StandardDir) > 45)
            {
                flag = true;
            }
            if (Vector3.Angle(-transform.right, m_StandardDir) < 15)
            {
                flag = false;
            }

            if (flag)
            {
                transform.RotateAround(m_arroundPos.position, Vector3.up, -m_ShakeSpeed * Time.deltaTime);
            }
            else if (!flag)
            {
                transform.RotateAround(m_arroundPos.position, Vector3.up, m_ShakeSpeed * Time.deltaTime);
            }
        }


    }

}
