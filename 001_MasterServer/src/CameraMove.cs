/*
 * Orbit camera: it keeps the offset from the character's Hip taken at start, turns that offset by
 * mouse movement while the right button is held, and in each LateUpdate places itself at hip plus
 * offset looking at the hip.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
    public GameObject cha;

    private Transform hip;
    private Vector3 dir;
    private float h;
    private float v;

    void Start()
    {
        hip = cha.GetComponentInChildren<Hip>().transform;
        dir = this.transform.position - hip.position;
    }

    void LateUpdate()
    {
        h = Input.GetAxis("Mouse X");
        v = Input.GetAxis("Mouse Y");

        if(Input.GetMouseButton(1)){//绕物体转
            Quaternion quat = Quaternion.AngleAxis(h, Vector3.up) * Quaternion.AngleAxis(v, transform.right);
            dir = quat * dir;
        }
        transform.LookAt(hip.position);//指向物体
        transform.position = hip.position + dir;//偏移物体
    }
}
