/*
 * Each frame aims this object's z axis at a, with up along -a.right.
 */
using UnityEngine;

public class SetRotations : MonoBehaviour
{
    public Transform a;//目标物体
    void Update()
    {
        transform.rotation = Quaternion.LookRotation(a.position - transform.position, -a.right);//让某个备受物体看向目标物体
    }
}
