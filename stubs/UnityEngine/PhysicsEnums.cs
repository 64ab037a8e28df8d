// Stand-in for Unity's physics enums (ForceMode, RigidbodyConstraints, ...) and Space (engine not available here).
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8,
        FreezeRotationY = 32, FreezeRotationZ = 64
    }
    public enum CollisionDetectionMode { Continuous = 1 }
    public enum QueryTriggerInteraction { Ignore = 1 }
    public enum ConfigurableJointMotion { Locked = 0, Limited = 1, Free = 2 }
    public enum JointProjectionMode { PositionAndRotation = 1 }
    public enum Space { World = 0, Self = 1 }
}
