/*
 * Sends the local player's id to the room server under the IsServer message type; incoming
 * messages of this type are accepted and ignored.
 */
using UnityEngine;

using Lidgren.Network;


class pClientMsgIsServer : basePClientMsg
{
    static pClientMsgIsServer g_msglogin = null;
    public pClientMsgIsServer()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_IsServer;
    }
    
    public static pClientMsgIsServer getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgIsServer();
        }

        return g_msglogin;
    }

    public void SendMsgIsServerToPServer()
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        // The payload is only the local play id after the type.
        msg.Write(PlayerMgr.getMySelfPlayId());

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {

    }
}
