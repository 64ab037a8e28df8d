/// <summary>
/// 提示按钮作用的对象
/// </summary>
public enum MessageBoxType
{
    Scene = 0,
    Gameobject = 1,
}
