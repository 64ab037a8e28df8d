/*
 * In LateUpdate, calls UpdateSpring once on every listed spring bone, in array order.
 */
using UnityEngine;

public class SpringManager : MonoBehaviour
{
    public SpringBone[] springBones;

    private void LateUpdate()
    {
        for (int i = 0; i < springBones.Length; i++)
        {
            springBones[i].UpdateSpring();
        }
    }
}
