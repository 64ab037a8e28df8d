/*
 * Map-loaded message: SendChange4v4MapOk writes the type and the given player id. The empty handle
 * ignores incoming messages of this type.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

//收到此消息表示，客户端载入完成啦
class M4v4ClientMsgChange4v4MapOk : base4v4ClientMsg
{
    private static M4v4ClientMsgChange4v4MapOk g_msglogin;
    public M4v4ClientMsgChange4v4MapOk()
    {
        m_e_type = Mode4v4ServerMessageType.Change4v4MapOk;
    }
    public static M4v4ClientMsgChange4v4MapOk getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgChange4v4MapOk();
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        // Drops the shared instance so the next getMe builds a fresh one.
        g_msglogin = null;
    }
    public void SendChange4v4MapOk(int playid)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(playid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
    public override void handle(NetIncomingMessage msg)
    {

    }
}
