/*
 * Sets both swing limits of the hand's CharacterJoint to one value, so 0 freezes the wrist swing.
 * Without a joint, it does nothing.
 */
using UnityEngine;

/// <summary>
/// 布娃娃右手标记；拿武器时锁住手腕摆动（0），放下武器恢复（5）
/// </summary>
public class RightHand : MonoBehaviour
{
    // 设置右手 CharacterJoint 的摆动角度限制
    public void ChangeJoint(float limit)
    {
        CharacterJoint joint = GetComponent<CharacterJoint>();
        if (joint == null)
        {
            return;
        }
        // SoftJointLimit is a struct, so it is copied, edited and assigned back.
        SoftJointLimit swing = joint.swing1Limit;
        swing.limit = limit;
        joint.swing1Limit = swing;
        swing = joint.swing2Limit;
        swing.limit = limit;
        joint.swing2Limit = swing;
    }
}
