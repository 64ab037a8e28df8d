/*
 * Weapon switch message: SendChangeWeapon sends the local account's player id and a weapon index,
 * and handle tells that player's ItemBackpack_4v4 to change weapon.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;


class M4v4ClientMsgChangeWeapon : base4v4ClientMsg
{
    private static M4v4ClientMsgChangeWeapon g_msglogin;
    public M4v4ClientMsgChangeWeapon()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerChangeWeapon;
    }
    public static M4v4ClientMsgChangeWeapon getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgChangeWeapon();
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        g_msglogin = null;
    }
    public void SendChangeWeapon(int i)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(Account.getMe().getPlayId());
        // The index is sent as a byte, so 256 arrives as 0 and handle only ever sees 0-255.
        write_msg.Write((byte)i);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        int nplayerid = msg.ReadInt32();
        int nType = msg.ReadByte();       
        // Unknown player ids are ignored.
        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(nplayerid);
        if (player == null)
        {
            return;
        }
        // Caches the backpack component on first use; a player without one ignores the message.
        if (player.m_itemBackpack == null)
        {
            player.m_itemBackpack = player.GetComponent<ItemBackpack_4v4>();
        }
        if (player.m_itemBackpack == null)
        {
            return;
        }
        player.m_itemBackpack.ChangeWeapon(nType);
    }
}
