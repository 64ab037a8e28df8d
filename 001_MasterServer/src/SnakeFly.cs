/*
 * Applies upward acceleration FlyForce during the second half of each m_FlyTime cycle. The counter
 * starts at 1, so with the default one-second cycle the first physics step already pushes.
 */
using UnityEngine;

public class SnakeFly : MonoBehaviour
{
    public Rigidbody m_mainRig;
    public float FlyForce = 100;
    public float m_FlyTime = 1f;
    private float m_FlyTimeCount = 1f;

    private void FixedUpdate()
    {
        m_FlyTimeCount += Time.fixedDeltaTime;

        if (m_FlyTimeCount > m_FlyTime / 2)
        {
            m_mainRig.AddForce(Vector3.up * FlyForce, ForceMode.Acceleration);
        }

        if (m_FlyTimeCount > m_FlyTime)
        {
            m_FlyTimeCount = 0f;
        }
    }
}
