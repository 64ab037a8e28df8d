/*
 * Receives the server's match time as a single int and hands it to M4v4Mgr.SetClientTime; nothing
 * else is read or kept here.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgGameTimeCount : base4v4ClientMsg
{
    static M4v4ClientMsgGameTimeCount g_msglogin = null;
    public M4v4ClientMsgGameTimeCount()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.GameTimeCount;
    }
    public static M4v4ClientMsgGameTimeCount getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgGameTimeCount();
            return g_msglogin;
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public override void handle(NetIncomingMessage msg)
    {

        int time = msg.ReadInt32();
        M4v4Mgr.getMe().SetClientTime(time);

    }
}
