/// <summary>
/// prop_config.json 的一项; id 为其在列表中的下标
/// </summary>
public class PropsData
{
    public string id;
    public string name;
    public int price;
    public string imgpath;
    public int StayRound;
    public PropType PropType;
}
