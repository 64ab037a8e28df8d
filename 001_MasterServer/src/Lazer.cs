/*
 * On the server, aims the beam at a random pitch and sweeps it about its forward axis each frame;
 * every copy destroys itself four seconds after Start.
 */
using UnityEngine;
public class Lazer : MonoBehaviour
{
    float m_SpawnX;
    public float m_RotateSpeed;
    void Start()
    {
        if (CommonConstants.isServer)
        {
            m_SpawnX = Random.Range(-45, 30);
            transform.rotation = Quaternion.Euler(m_SpawnX, 90, 0);
        }
        Destroy(gameObject, 4);
    }
    void Update()
    {
        if (!CommonConstants.isServer)
            return;
        // DeltaAngle turns eulerAngles.x (0 to 360) into a signed angle, so 300 reads as -60.
        if (Mathf.DeltaAngle(0, transform.eulerAngles.x) < -60)
            transform.Rotate(Vector3.forward * m_RotateSpeed * Time.deltaTime);
        else if (Mathf.DeltaAngle(0, transform.eulerAngles.x) >= -60)
            transform.Rotate(Vector3.forward * -m_RotateSpeed * Time.deltaTime);
    }
}
