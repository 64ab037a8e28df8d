/*
 * A left click sets a flag in Update. The next FixedUpdate uses it to cast the ray built once in
 * Start, pointing down for up to 100 units against layer 8 only, and draws a red line to the hit
 * for 100 seconds.
 */
using UnityEngine;

public class RayCastText : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hitInfo;
    private bool clickPending;
    // Use this for initialization
    void Start()
    {
        ray = new Ray(transform.position, Vector3.down);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clickPending = true;
        }
    }

    void FixedUpdate()
    {
        if (clickPending)
        {
            clickPending = false;
            if (Physics.Raycast(ray, out hitInfo, 100, 1 << 8))
            {
                Debug.DrawLine(transform.position, hitInfo.point, Color.red, 100);
            }
        }
    }

}
