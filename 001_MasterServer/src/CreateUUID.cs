using System;
using System.Threading;

/// <summary>
/// 网络物体的唯一 id：每个进程从一个随机起点递增（客户端和服务器都会生成 id）；
/// 不超过 int 范围，转成 int 写进消息时也不会重复。
/// </summary>
public static class CreateUUID
{
    static long m_id = new Random().Next(1, 1 << 30);

    public static long CreateID()
    {
        return Interlocked.Increment(ref m_id);
    }
}
