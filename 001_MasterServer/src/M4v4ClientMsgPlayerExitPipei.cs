/*
 * Sends an ExitPiPei request: SendExitRoomToServer writes the type and the given player id as an
 * Int32, then queues them with p4v4ClientMsgMgr. Unlike the match-exit message, the id comes from
 * the caller rather than from Account. getMe and shutdown manage one shared instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerExitPipei : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerExitPipei g_msglogin;


    public M4v4ClientMsgPlayerExitPipei()
    {
        m_e_type = Mode4v4ServerMessageType.ExitPiPei;
    }

    public static new M4v4ClientMsgPlayerExitPipei getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPlayerExitPipei();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    public void SendExitRoomToServer(int playerid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write((Int32)playerid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }
    


}
