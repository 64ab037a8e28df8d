/*
 * Handles a player leaving the match server. SendExitRoomToServer writes the type and the local
 * player's id from Account, then queues them with p4v4ClientMsgMgr. handle reads a player id,
 * removes that player through p4v4ClientRoomMgr.DeletePlayer and logs the id. getMe and shutdown
 * manage one shared instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerExitPServer : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerExitPServer g_msglogin;


    public M4v4ClientMsgPlayerExitPServer()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerExit;
    }

    public static new M4v4ClientMsgPlayerExitPServer getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPlayerExitPServer();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }


    public void SendExitRoomToServer()
    {
        NetOutgoingMessage msg = createOutMessage();
        // When no outgoing message can be created, nothing is sent.
        if (msg != null)
        {
            msg.Write((Int16)m_e_type);
            msg.Write(Account.getMe().getPlayId());
            p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
        }
    }
    

    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        p4v4ClientRoomMgr.getMe().DeletePlayer(ptoid);
        logMgr.log(ptoid + "断开连接");
    }

}
