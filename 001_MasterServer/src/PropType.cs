/// <summary>
/// 道具效果; prop_config.json 的 PropType 和网络上都用其int值
/// </summary>
public enum PropType
{
    None = 0,       //没有道具
    Big = 1,
    Small = 2,
    FlyMecha = 3,
    null_type = None,
}
