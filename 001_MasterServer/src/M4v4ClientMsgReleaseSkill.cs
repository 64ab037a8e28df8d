/*
 * Triggers a player's active skill. SendReleaseSkill writes the type and a player id, then queues
 * them with p4v4ClientMsgMgr. handle reads the id and calls EnterActiveSkills on that player's
 * PlayerSkill, skipping players who are not in the room or have no skill component. getMe creates
 * the shared instance on first use.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgReleaseSkill : base4v4ClientMsg
{
    static M4v4ClientMsgReleaseSkill g_msglogin;


    public M4v4ClientMsgReleaseSkill()
    {
        m_e_type = Mode4v4ServerMessageType.ReleaseSkill;
    }

    public static new M4v4ClientMsgReleaseSkill getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgReleaseSkill();
        }
        return g_msglogin;
    }


    public void SendReleaseSkill(int playerid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(playerid);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }
    


    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(ptoid);
        if (!player)
        {
            return;
        }
        // A player whose skill component is absent or destroyed is left alone.
        if (!player.m_PlayerSkill)
        {

            return;
        }
        player.m_PlayerSkill.EnterActiveSkills();
        //发射技能
    }

}
