/*
 * Syncs damage to map grid cells. The sender packs cell x, y and hp as Int16, and the receiver
 * writes the hp into the matching mapGezi from MapGenerator.
 */
using UnityEngine;
using System;
using Lidgren.Network;


class pClientMsgMapGezi : basePClientMsg
{
    static pClientMsgMapGezi g_msglogin = null;

    public pClientMsgMapGezi()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_MapGezi;
    }
    public static pClientMsgMapGezi getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgMapGezi();
        }

        return g_msglogin;
    }

    public void SendMapDataToServer(Int16 x, Int16 y, Int16 hp)
    {

        NetOutgoingMessage msg = createOutMessage();
        if (msg == null)
            return;
        msg.Write((short)m_e_type);
        msg.Write(x);
        msg.Write(y);
        msg.Write(hp);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int ix = msg.ReadInt16();
        int iy = msg.ReadInt16();
        int ihp = msg.ReadInt16();
        mapGezi gezi = MapGenerator.getMe().getmapGezi(ix, iy);
        // Coordinates with no cell are ignored.
        if (gezi != null)
        {
            gezi.hp = ihp;
            // Only negative hp clears the cell: hp 0 keeps the cell's type, while hp -1 turns it
            // Empty and sets m_changeMap.
            if (gezi.hp < 0)
            {
                gezi.type = TileType.Empty;
                MapGenerator.getMe().m_changeMap = true;
            }
        }
    }
}
