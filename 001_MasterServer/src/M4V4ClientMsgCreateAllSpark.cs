/*
 * Message that makes other clients spawn an owner's all-spark effect. Send writes the type, the
 * player id and only pos.x and pos.y. handle reads the id and the two floats in that order and
 * sets z to -1. It ignores ids with no player in the room.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4V4ClientMsgCreateAllSpark : base4v4ClientMsg
{
    private static M4V4ClientMsgCreateAllSpark Instance;
    public M4V4ClientMsgCreateAllSpark() 
	{ 
		m_e_type = Mode4v4ServerMessageType.CreateAllSpark; 
	}
    /// <summary>
    /// Created lazily on first use and never cleared, because this class has no shutdown override.
    /// </summary>
    public static M4V4ClientMsgCreateAllSpark getMe()
    {
        if (Instance == null)
        {
            Instance = new M4V4ClientMsgCreateAllSpark();
        }
        return Instance;
    }

    public void Send(int playerid, Vector3 pos)
    {
        NetOutgoingMessage write_msg = createOutMessage();
        write_msg.Write((short)m_e_type);
        write_msg.Write(playerid);
        write_msg.Write(pos.x);
        write_msg.Write(pos.y);
        p4v4ClientMsgMgr.getMe().Writtenpackage(write_msg);
    }
	
	public override void handle(NetIncomingMessage msg)
	{
        int playerid = msg.ReadInt32();
        Vector3 pos = new Vector3();
        pos.x = msg.ReadFloat();
        pos.y = msg.ReadFloat();
        pos.z = -1;
	    Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(playerid);
        if (player == null)
        {
            return;
        }
        AngelCreationPifuSkill_4v4 angelSkill = player.GetComponent<AngelCreationPifuSkill_4v4>();
        angelSkill.CreateAllSpark(pos);
	}
}
