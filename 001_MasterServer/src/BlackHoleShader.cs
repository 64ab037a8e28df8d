/*
 * Spins the object around the world Z axis, turning in the negative direction, at RotateSpeed
 * degrees per second.
 */
using UnityEngine;

public class BlackHoleShader : MonoBehaviour
{
    public float RotateSpeed;

    void Update()
    {
        transform.Rotate(-Vector3.forward * RotateSpeed * Time.deltaTime, Space.World);
    }
}
