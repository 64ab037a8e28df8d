using UnityEngine;

public class RayCastText : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hitInfo;
    // Use this for initialization
    void Start()
    {
        ray = new Ray(transform.position, Vector3.down);
    }

    void FixedUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hitInfo, 100, 1 << 8))
            {
                Debug.DrawLine(transform.position, hitInfo.point, Color.red, 100);
            }
        }
    }

}
