/// <summary>
/// 一条聊天
/// </summary>
public class chatContent
{
    public long time;
    public string content;
    public bool isself;
}
