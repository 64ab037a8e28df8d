/// <summary>
/// Holds one listed room. ping starts at 1000 so rooms not yet pinged sort last, and
/// pingstate_master goes 0, then 1 while waiting, then 2.
/// </summary>
public class roomInfo
{
    public string roomName;
    public string roomId;
    public int playerNum;
    public string roomIcon;
    public string masterIp;
    public int masterPort;  
    public int maxplaysize;
    public int  pingstate_master = 0;//ping master的状态

    public long ping = 1000;
    public bool isfull()
    {
        if (playerNum >= maxplaysize)
            return true;

        return false;
    }
}
