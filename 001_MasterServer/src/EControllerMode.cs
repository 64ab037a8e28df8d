/// <summary>
/// 操作方式; 存档里以int存
/// </summary>
public enum EControllerMode
{
    e_SlidingSceenController = 0,
    e_KeyController = 1,
    e_PhoneController = e_SlidingSceenController,   // the 4v4 controls name the sliding screen so
    e_slidingSceenController = e_SlidingSceenController,
}
