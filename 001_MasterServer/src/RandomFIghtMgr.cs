/*
 * Lazily created singleton that holds one flag, m_isCan, which starts true and is set back to true
 * by Start.
 */
using MasterServer;

/// <summary>
/// 快速开始匹配的 管理类
/// </summary>
class RandomFIghtMgr
{
    static RandomFIghtMgr g_roomMgr;

    public bool m_isCan = true;

    public static RandomFIghtMgr getMe()
    {
        if (g_roomMgr == null)
        {
            g_roomMgr = new RandomFIghtMgr();
        }
        return g_roomMgr;
    }

    public void Start()
    {
        m_isCan = true;
    }
}
