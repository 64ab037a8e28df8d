/// <summary>
/// 场景物体状态消息类型
/// </summary>
public enum eOBjState
{
    /// <summary>
    /// Zero is the first value; each later member counts up by one.
    /// </summary>
    eOBjState_bome = 0,
    eOBjState_WindOpenOrClose,
    eOBjState_FlamingGearOpenOrClose,
    eOBjState_glue,
    eOBjState_IceSound,
}
