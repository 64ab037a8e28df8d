/*
 * Serializable settings record, editable in the Unity inspector, holding a body-side flag, two
 * mode choices, and forward and back force multipliers.
 */
using UnityEngine;

[System.Serializable]
public class JointAnimationsInfo
{
    public enum AnimationsType { Torque = 0, Force = 1, AngleMotor = 2 }
    public enum BodyDirection { MainBodyVelocity = 0, SelfRight = 1, Hip = 2, RelativeHip = 3 }

    public bool IsBodyLeftSide;
    public AnimationsType animationsType;
    public BodyDirection bodyDirection;
    public float forwardForceMultiplier;
    public float backForceMultiplier;
}
