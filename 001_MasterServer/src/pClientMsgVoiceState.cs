/*
 * Sends a player's voice state as the player id plus an int code, 0 for open and 1 for close.
 * handle reads the same two ints in that order and branches on the code. Codes other than 0 and 1
 * match neither branch.
 */
using MSCommon;
using Lidgren.Network;

class pClientMsgVoiceState : basePClientMsg
{
    private static pClientMsgVoiceState g_msglogin;

    public pClientMsgVoiceState()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_voicestate;
    }

    public static pClientMsgVoiceState getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgVoiceState();
        }

        return g_msglogin;
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        int action = msg.ReadInt32();
        if (action == 0)
        {
            //open

        }
        else if (action == 1)
        {
            //close
        }
    }

    public void open(int playid)
    {

        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playid);
        // The code is written as a 32-bit int to match the ReadInt32 in handle; writing a smaller
        // type would shift the read.
        msg.Write(0);//open
        clientMsgMgr.getMe().Writtenpackage(msg);

    }

    void close(int playid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playid);
        msg.Write(1);//close
        clientMsgMgr.getMe().Writtenpackage(msg);
    }
}
