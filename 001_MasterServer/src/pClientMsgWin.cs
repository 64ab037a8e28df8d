/*
 * Sends a 64-bit win id to the server under the client_logic_playTalk message type. handle reads
 * nothing, so incoming messages of this type are accepted and ignored.
 */
using MSCommon;
using Lidgren.Network;

class pClientMsgWin : basePClientMsg
{
    private static pClientMsgWin g_msglogin;

    public pClientMsgWin()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_playTalk;
    }

    public static pClientMsgWin getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgWin();
        }

        return g_msglogin;
    }

    public void SendToServer(long winid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(winid);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
    }


}
