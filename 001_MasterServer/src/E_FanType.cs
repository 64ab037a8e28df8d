/// <summary>
/// 风扇类型
/// </summary>
public enum E_FanType
{
    eFanType_TimingOpen = 0,    //定时开关
}
