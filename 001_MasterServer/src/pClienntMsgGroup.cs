/*
 * Keeps a private queue of outgoing messages that Writtenpackage fills. SendGronpToServer skips
 * that queue and hands the message straight to clientMsgMgr.Writtenpackage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lidgren.Network;


class pClienntMsgGroup : basePClientMsg
{
    static pClienntMsgGroup g_msglogin = null;
    /// <summary>
    /// Only Writtenpackage adds to this queue.
    /// </summary>
    Queue<NetOutgoingMessage> m_NetOutgoingMessageQueue = new Queue<NetOutgoingMessage>();


    float m_loopSendTime = 0;
    public pClienntMsgGroup()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.group;
    }
    
    public static pClienntMsgGroup getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClienntMsgGroup();
        }

        return g_msglogin;
    }

    public void Writtenpackage(NetOutgoingMessage Msg)
    {
        m_NetOutgoingMessageQueue.Enqueue(Msg);
    }
    public void SendGronpToServer(NetOutgoingMessage Msg)
    {
        clientMsgMgr.getMe().Writtenpackage(Msg);
    }
}
