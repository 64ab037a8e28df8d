/// <summary>
/// Holds a Resources path and the name after its last slash, e.g. Prefabs/ui/ui_xieyi gives
/// ui_xieyi; as dictionary keys, instances compare by reference.
/// </summary>
public class UIType
{
    public UIType(string path)
    {
        _Path = path;
        _Name = path.Substring(path.LastIndexOf('/') + 1);
    }

    //界面地址
    public string _Path { get; private set; }
    public string _Name { get; private set; }
    public override string ToString()
    {
        return string.Format("path : {0} name : {1}", _Path, _Name);
    }
}
