/// <summary>
/// 旋转方向
/// </summary>
public enum E_RotateDir
{
    右 = 0,
    左 = 1,
}
