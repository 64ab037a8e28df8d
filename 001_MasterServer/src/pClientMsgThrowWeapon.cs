/*
 * Replicates a player throwing the weapon they carry in a chosen direction. The sender writes the
 * player id and the direction's three components as floats, and the server relays the message to
 * the room. handle reads the id and vector in the same order, looks the player up in the room and
 * calls ThrowWeapon with that vector.
 */
using MSCommon;
using Lidgren.Network;
using UnityEngine;

/// <summary>
/// 玩家用自己的携带武器远程使用武器 [发射飞机] 无线电炸弹 [非誓约耀痛之螫]
/// </summary>
class pClientMsgThrowWeapon : basePClientMsg
{
    private static pClientMsgThrowWeapon g_msglogin;

    public pClientMsgThrowWeapon()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_WeaponThrown;
    }

    public static pClientMsgThrowWeapon getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgThrowWeapon();
        }

        return g_msglogin;
    }

    /// <summary>
    /// 从客户端发送玩家发射投掷武器的指令远程给服务器转发给房间
    /// </summary>
    /// <param name="playerid">需投掷的玩家playerid</param>
    /// <param name="dir">投掷的方向</param>
    public void SendThrowWeaponMsgToPsever(int playerid, Vector3 dir)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playerid);
        msg.Write(dir.x);
        msg.Write(dir.y);
        msg.Write(dir.z);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    /// <summary>
    /// 处理服务器返回的玩家使用本体携带的武器远程投掷操作.
    /// </summary>
    /// <param name="msg"></param>
    public override void handle(NetIncomingMessage msg)
    {
        // All three floats are read before the player lookup, so the whole payload is consumed
        // even when the player is not found.
        int PlayerId = msg.ReadInt32();
        Vector3 weaponDir;
        weaponDir.x = msg.ReadFloat();
        weaponDir.y = msg.ReadFloat();
        weaponDir.z = msg.ReadFloat();
        player Player = pClientRoomMgr.getMe().getPlayer(PlayerId);
        if (!Player)
        {
            return;
        }

        Player.m_BehaviorControl.ThrowWeapon(weaponDir);
    }
}
