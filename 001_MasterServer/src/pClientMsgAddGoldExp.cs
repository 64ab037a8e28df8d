/*
 * Receives end-of-match rewards: a count, then a play ID, experience and gold for each player.
 * These are collected into PlayerSettleInfo records and passed to the fight room UI when it
 * exists.
 */
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;
/// <summary>
/// One player's reward. On the wire the order is playid, exp, gold, even though gold is declared
/// before exp here.
/// </summary>
class PlayerSettleInfo
{
    public int playid;
    public int gold;
    public int exp;
}

class pClientMsgAddGoldExp : basePClientMsg
{
    static pClientMsgAddGoldExp g_msglogin;
    public pClientMsgAddGoldExp()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_AddGoldExp;
    }
    public static pClientMsgAddGoldExp getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgAddGoldExp();
        }
        return g_msglogin;
    }


    public override void handle(NetIncomingMessage msg)
    {
        int count = msg.ReadInt32();
        List<PlayerSettleInfo> list = new List<PlayerSettleInfo>();
        for(int i=0;i<count;i++)
        {
            PlayerSettleInfo ps = new PlayerSettleInfo();
            ps.playid = msg.ReadInt32();
            ps.exp = msg.ReadInt32();
            ps.gold = msg.ReadInt32();
            list.Add(ps);
        }

        if (ui_fightRoom.getMe() != null)
        {
            ui_fightRoom.getMe().ShowExp_Gold(list);
        }
    }
}
