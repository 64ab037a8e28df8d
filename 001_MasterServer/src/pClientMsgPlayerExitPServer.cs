/*
 * Announces that the local player is leaving a room, and handles such notices for any player. If
 * the id in the notice is the own one, the whole room is shut down. Otherwise that player is
 * removed and the fight room's player icons are rebuilt when that UI exists. The victory check is
 * then run again.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgPlayerExitPServer : basePClientMsg
{
    static pClientMsgPlayerExitPServer g_msglogin = null;

    public pClientMsgPlayerExitPServer()
    {
        m_e_type = DaluandouServerMessageType.client_logic_PlayerExit;
    }

    public static pClientMsgPlayerExitPServer getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgPlayerExitPServer();
        }
        return g_msglogin;
    }

    public void SendExitRoomToServer()
    {
        NetOutgoingMessage nom = createOutMessage();

        if (null != nom)
        {
            nom.Write((short)m_e_type);
            nom.Write(Account.getMe().getPlayId());

            clientMsgMgr.getMe().Writtenpackage(nom);
        }
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playid = msg.ReadInt32();

        if (playid == Account.getMe().getPlayId())
        {
            Singleton<pClientRoomMgr>.getMe().shutdown(true);
        }
        else
        {

            Singleton<pClientRoomMgr>.getMe().DeletePlayer(playid);
            if (ui_fightRoom.getMe())
            {
                ui_fightRoom.getMe().m_roomUIMgr.InitPlayerIcons();
            }
            logMgr.log(playid + "断开连接");
            // Runs after DeletePlayer so the departed player no longer counts, which lets a player
            // leaving end the match.
            pClientMsgPlayerDeath.getMe().ComputeVictory();
        }
    }
}
