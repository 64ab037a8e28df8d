/// <summary>
/// Plain path holders; InfoIconData is parsed from InfoIconData.json.
/// </summary>
public class IconShowData  {

    public string iconShowPath;

}

public class InfoIconData
{
    public string InfoIconPath;
}
