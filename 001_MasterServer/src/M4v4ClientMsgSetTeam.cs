/*
 * Sends a team choice: Send writes the type, the player id as an int and the team as a single
 * byte, then queues the message with p4v4ClientMsgMgr. getMe and shutdown manage one shared
 * instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgSetTeam : base4v4ClientMsg
{
    static M4v4ClientMsgSetTeam g_msglogin;


    public M4v4ClientMsgSetTeam()
    {
        m_e_type = Mode4v4ServerMessageType.SetTeam;
    }

    public static new M4v4ClientMsgSetTeam getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgSetTeam();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    public void Send(int playerid,ETeam eTeam)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write((int)playerid);
        // The team takes one byte, so ETeam values must fit in 0 to 255.
        msg.Write((byte)eTeam);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);

    }
}
