/*
 * Relays the destruction of the flying mount. Send writes the local player id, and handle calls
 * Dead on that player's feidie when the player exists and is riding one.
 */
using UnityEngine;
using Lidgren.Network;

class pClientMsgFlyMechaDead : basePClientMsg
{
    static pClientMsgFlyMechaDead g_msglogin;
    public pClientMsgFlyMechaDead()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlyMechadead;
    }

    public static pClientMsgFlyMechaDead getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgFlyMechaDead();
        }
        return g_msglogin;
    }

    public void Send()
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());

        clientMsgMgr.getMe().Writtenpackage(msg);
    }
    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        player _player = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);

        if (!_player)
        {
            return;
        }

        // Without a mounted feidie there is nothing to destroy, so the message is dropped.
        if (!_player.m_PlayerMounts.m_feidie)
        {
            return;
        }

        _player.m_PlayerMounts.m_feidie.Dead();
    }
}
