/// <summary>
/// IconData.json 的一项
/// </summary>
public class IconData
{
    public string IconPath;
}
