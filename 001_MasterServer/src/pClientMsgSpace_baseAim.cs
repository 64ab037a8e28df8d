/*
 * Broadcasts whether a player's space-based weapon is aiming. OpenAim and CloseAim send the local
 * player's id followed by a boolean, true to open and false to close. handle reads the id and flag
 * in that order and calls the matching method on that player's current weapon.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgSpace_baseAim : basePClientMsg
{
    private static pClientMsgSpace_baseAim g_msglogin;

    public pClientMsgSpace_baseAim()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_spacebaseAim;
    }

    public static pClientMsgSpace_baseAim getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgSpace_baseAim();
        }

        return g_msglogin;
    }

    public void OpenAim()
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write(true);//open
        clientMsgMgr.getMe().Writtenpackage(msg);

    }

    public void CloseAim()
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write(false);//close
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerId = msg.ReadInt32();
        player Player = pClientRoomMgr.Instance.getPlayer(playerId);
        if (!Player)
        {
            return;
        }

        bool wether = msg.ReadBoolean();
        // The weapon is cast straight to Space_based, so the player must hold that weapon type
        // when the message arrives; any other weapon type makes the cast throw.
        Space_based BaseProxy = (Space_based)Player.m_BehaviorControl.m_weapon;
        if (wether)
        {
            BaseProxy.OpenAim();            
        }
        else
        {
            BaseProxy.CloseAim();
        }

    }
}
