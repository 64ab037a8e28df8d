namespace MasterServer
{
    /// <summary>
    /// 4v4 等待房间里一个座位的玩家：pos 0-3 蓝队 4-7 红队，zhunbei 是否准备
    /// </summary>
    public class _4v4PipeiMsg
    {
        public string playid;
        public int pos;
        public bool zhunbei;
        public string name;
        public int level;
        public string touxiang;
    }
}
