/*
 * Syncs a player state change. SendState writes the player id and the state as ints. handle looks
 * the player up in pClientRoomMgr and applies the state through its m_PlayerStateMgr, ignoring
 * unknown player ids.
 */
using Lidgren.Network;
using UnityEngine;

class pClientMsgChangeState : basePClientMsg
{
    static pClientMsgChangeState g_msglogin;
    public pClientMsgChangeState()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ChangeState;
    }

    public static pClientMsgChangeState getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgChangeState();
        }
        return g_msglogin;
    }

    public void SendState(int playid, e_play_State_type state)
    {
        NetOutgoingMessage msg = createOutMessage();
        // If no outgoing message could be created, nothing is sent.
        if (msg == null)
        {
            return;
        }

        msg.Write((short)m_e_type);
        msg.Write(playid);
        msg.Write((int)state);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        e_play_State_type state = (e_play_State_type)msg.ReadInt32();
        player _player = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        // The Unity boolean test rejects a destroyed player object as well as null.
        if (!_player)
        {
            return;
        }
        _player.m_PlayerStateMgr.ChangeState(state);

    }
}
