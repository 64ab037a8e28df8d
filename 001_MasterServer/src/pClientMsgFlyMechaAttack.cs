/*
 * Relays the attacks of the flying mount. SendAttack writes the local player id and an attack
 * index. handle finds that player's mounted feidie and runs the matching attack on its
 * FeidieAttack.
 */
using UnityEngine;
using Lidgren.Network;

class pClientMsgFlyMechaAttack : basePClientMsg
{
    static pClientMsgFlyMechaAttack g_msglogin;
    public pClientMsgFlyMechaAttack()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_FlyMechaAttack;
    }

    public static pClientMsgFlyMechaAttack getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgFlyMechaAttack();
        }
        return g_msglogin;
    }

    public void SendAttack(int index)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        // The sender always reports the local account's player id.
        msg.Write(Account.getMe().getPlayId());
        msg.Write(index);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }
    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        int playerid = msg.ReadInt32();
        int index = msg.ReadInt32();

        player _player= Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);

        if (!_player)
        {
            return;
        }

        // A player who is not riding a feidie ignores the message.
        if (!_player.m_PlayerMounts.m_feidie)
        {
            return;
        }

        FeidieAttack _FeidieAttack = _player.m_PlayerMounts.m_feidie.m_feidieAttack;

        // Index 0 runs NormalAttack, 1 runs ChargeAttack and 2 runs MainAttack. Any other index
        // does nothing.
        switch (index)
        {
            case 0:
                _FeidieAttack.NormalAttack();
                break;
            case 1:
                _FeidieAttack.ChargeAttack();
                break;
            case 2:
                _FeidieAttack.MainAttack();
                break;
            default:
                break;
        }
    }
}
