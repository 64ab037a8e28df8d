/*
 * Gives the head's CharacterJoint a symmetric twist range, so limit 30 sets low twist to -30 and
 * high twist to 30. SoftJointLimit is a struct, so each limit is copied, edited and assigned back.
 */
using UnityEngine;

/// <summary>
/// 布娃娃头部标记；体型变化时调整头部关节的扭转限制
/// </summary>
public class Head : MonoBehaviour
{
    // 设置头部 CharacterJoint 的扭转角度限制（±limit）
    public void ChangeCharacterJoint(float limit)
    {
        CharacterJoint joint = GetComponent<CharacterJoint>();
        if (joint == null)
        {
            return;
        }
        SoftJointLimit low = joint.lowTwistLimit;
        low.limit = -limit;
        joint.lowTwistLimit = low;
        SoftJointLimit high = joint.highTwistLimit;
        high.limit = limit;
        joint.highTwistLimit = high;
    }
}
