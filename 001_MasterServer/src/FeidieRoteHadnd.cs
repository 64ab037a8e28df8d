/*
 * Points this object's forward axis along a stick direction in the XY plane; a zero input leaves
 * the rotation unchanged.
 */
using UnityEngine;

/// <summary>
/// 飞碟炮手：把炮口（本物体的 forward）转向摇杆方向
/// </summary>
public class FeidieRoteHadnd : MonoBehaviour
{
    public void SetRoteDir(Vector2 dir)
    {
        if (dir == Vector2.zero)
            return;
        transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, dir.y, 0f));
    }
}
