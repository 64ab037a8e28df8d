/// <summary>
/// 操作方式; 存档里以int存
/// </summary>
public enum EControllerMode
{
    e_SlidingSceenController = 0,
    e_KeyController = 1,
    e_PhoneController = 2,
    e_slidingSceenController = e_SlidingSceenController,
}
