/*
 * Sends a request to release a player's active skill and, on receipt, makes that player enter its
 * active skills. Messages for unknown players, or for players without a PlayerSkill component, are
 * dropped.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgReleaseSkill : basePClientMsg
{
    static pClientMsgReleaseSkill g_msglogin = null;

    public pClientMsgReleaseSkill()
    {
        m_e_type = DaluandouServerMessageType.client_logic_ReleaseSkill;
    }

    public static pClientMsgReleaseSkill getMe()
    {
		if (g_msglogin == null)
		{
			g_msglogin = new pClientMsgReleaseSkill();
		}

		return g_msglogin;
	}
	
    public void SendReleaseSkill(int playerid)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        // Only the player id is sent; the skill itself is whatever that player's PlayerSkill holds
        // on the receiving side.
        nom.Write(playerid);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerid= msg.ReadInt32();
        player mPlayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);

        if (!mPlayer)
            return;

        if(!mPlayer.m_PlayerSkill)
        {
            return;
        }

        mPlayer.m_PlayerSkill.EnterActiveSkills();
    }
}
