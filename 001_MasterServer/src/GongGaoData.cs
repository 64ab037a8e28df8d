/// <summary>
/// 公告的一条
/// </summary>
public class GongGaoData
{
    public string context;
}
