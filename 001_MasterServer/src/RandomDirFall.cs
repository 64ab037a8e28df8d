/*
 * On start, pushes its rigidbody once with force m_FallForceSize. The direction is straight down,
 * tilted by a random angle within ±m_MaxFallAngle about world z.
 */
using UnityEngine;

public class RandomDirFall : MonoBehaviour
{

    public float m_MaxFallAngle;
    public float m_FallForceSize;

    Vector3 m_vector;
    Rigidbody m_rigidbody;
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        if (!m_rigidbody)
            return;

        float cun = Random.Range(-m_MaxFallAngle, m_MaxFallAngle);
        m_vector = Quaternion.AngleAxis(cun, Vector3.forward) * Vector3.down;
        m_rigidbody.AddForce(m_vector * m_FallForceSize);
    }

    void Update()
    {

    }


}
