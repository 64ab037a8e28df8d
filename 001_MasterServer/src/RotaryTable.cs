/*
 * Spins the object about its local z axis at m_RotateSpeed degrees per second.
 */
using UnityEngine;

public class RotaryTable : MonoBehaviour {

    public float m_RotateSpeed;

    private void Update()
    {
        transform.Rotate(Vector3.forward * m_RotateSpeed *Time.deltaTime);
    }

}
