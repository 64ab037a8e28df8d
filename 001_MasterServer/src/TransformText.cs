/*
 * While A or D is held, orbits this object around a's position about the world z axis, 3 degrees
 * per frame in either direction.
 */
using UnityEngine;

public class TransformText : MonoBehaviour
{
    public Transform a;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.A))
        {
            transform.RotateAround(a.transform.position, Vector3.forward, 3f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.RotateAround(a.transform.position, -Vector3.forward, 3f);
        }
    }
}
