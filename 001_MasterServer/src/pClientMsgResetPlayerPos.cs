/*
 * Sends the local player's id under the reset-position message type. Nothing besides the id is
 * carried, and received messages of this type are accepted and ignored.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgResetPlayerPos:basePClientMsg
{
	static pClientMsgResetPlayerPos Instance = null;

	public pClientMsgResetPlayerPos()
	{
		m_e_type = MSCommon.DaluandouServerMessageType.client_logic_ResetPlayerPos;
	}

	public static pClientMsgResetPlayerPos getMe()
	{
		if (Instance == null)
		{
			Instance = new pClientMsgResetPlayerPos();
		}
		
		return Instance;
	}

    public void SendPlayerHipPos( )
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

	public override void handle(NetIncomingMessage msg)
	{

	}
}
