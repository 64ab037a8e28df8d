/// <summary>
/// Plain data holder with a type string, a payload string and a success flag.
/// </summary>
public class baseThreadData
{
    public string m_type;
    public string str;
    public bool isok;
  

  
}
