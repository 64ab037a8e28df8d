/*
 * Sends the own account's play id to reset its standby time. When such a message is received,
 * handle shows a fixed warning in the second message box, written directly rather than through
 * LanguageManager.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgResetStandbytime : basePClientMsg
{
	static pClientMsgResetStandbytime Instance = null;

	public pClientMsgResetStandbytime()
	{
        m_e_type = DaluandouServerMessageType.client_logic_ResetStandbytime;
	}

	public static pClientMsgResetStandbytime getMe()
	{
		if (Instance == null)
		{
			Instance = new pClientMsgResetStandbytime();
		}

		return Instance;
	}

    public void SendResetStandbytime()
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(Account.getMe().getPlayId());
        
        clientMsgMgr.getMe().Writtenpackage(nom);
        
    }
    

	public override void handle(NetIncomingMessage msg)
	{
        ui_messageBox2.getMe().setString("10s内不操作将会踢出游戏");
	}
}
