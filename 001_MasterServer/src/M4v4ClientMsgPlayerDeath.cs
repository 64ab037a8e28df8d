/*
 * Applies a death notice from the server: handle reads one player id and, if that player is in the
 * room, calls ChangeDeath on its health handler. getMe and shutdown manage one shared instance.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerDeath : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerDeath Instance;



    public M4v4ClientMsgPlayerDeath()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerDeath;
    }

    public static new M4v4ClientMsgPlayerDeath getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgPlayerDeath();
        }
        return Instance;
    }

    public override void shutdown()
    {
        Instance = null;
    }
    

    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(ptoid);
        // Unity's == null is also true for a destroyed player object, so such players are skipped
        // as well.
        if (player == null)
        {
            return;
        }
        player.m_healthHandle.ChangeDeath();
    }

}
