/*
 * Tracks which player holds the crown. On the host, updateHuangguan gives the crown to the first
 * living player in room order and broadcasts that id; receivers store it and call SetHuangguan.
 * pClientMsgGameOver later sends this same id as the round's winner.
 */
using UnityEngine;

using Lidgren.Network;


class pClientMsgHuangguan : basePClientMsg
{
    static pClientMsgHuangguan g_msglogin = null;

    /// <summary>
    /// Stays -1 until a crown is assigned or received.
    /// </summary>
    public int m_huangguan_playid = -1;
    public pClientMsgHuangguan()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_huangguan;
    }
    
    public static pClientMsgHuangguan getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgHuangguan();
        }

        return g_msglogin;
    }


    public void updateHuangguan()
    {
        if (!PSERVER.pServerRoomMgr.getMe().isServer())
            return;
        int maxnum = -10;
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
           
            player pl = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            // Dead players are skipped; if all players are dead, the previous id is kept and sent
            // again.
            if (pl.isDead())
                continue;
            m_huangguan_playid = pl.m_playid;
            break;
        }
        sendHuangguan();
    }
    public void sendHuangguan()
    {
        NetOutgoingMessage msg = createOutMessage();
        if (msg == null)
            return;
        msg.Write((short)m_e_type);
        msg.Write(m_huangguan_playid);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        m_huangguan_playid = msg.ReadInt32();
        Singleton<NetWorkplayerManager>.getMe().SetHuangguan();

    }
}
