/*
 * Fighter state message: SendState packs a player id and a state into one byte, and handle applies
 * that state to the matching room player, ignoring unknown ids.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgChangeState : base4v4ClientMsg
{
    private static M4v4ClientMsgChangeState g_msglogin;
    public M4v4ClientMsgChangeState()
    {
        m_e_type = Mode4v4ServerMessageType.client_logic_ChangeState;
    }
    public static M4v4ClientMsgChangeState getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgChangeState();
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        g_msglogin = null;
    }
    public void SendState(int playid, e_play_State_type state)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(playid);
        // Only the low byte is sent, so state values must stay within 0-255 to survive the round
        // trip.
        write_msg.Write((byte)state);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int nplayerid = msg.ReadInt32();
        e_play_State_type state = (e_play_State_type)msg.ReadByte();

        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(nplayerid);
        if (player == null)
        {
            return;
        }
        // No extra data goes with the change; null is passed.
        player.m_PlayerStateMgr.ChangeState(state, null);
    }
}
