/// <summary>
/// Holds three strings, each set by the constructor in order.
/// </summary>
public class Prefs
{
    public string daluandou;
    public string dataosha;
    public string m4v4;
    public Prefs(string _daluandou, string _dataosha, string _m4v4)
    {
        daluandou = _daluandou;
        dataosha = _dataosha;
        m4v4 = _m4v4;
    }
}
