/*
 * Sends the guaji flag for the own account: SendGuajiToServer writes the account's play id
 * followed by the flag as a bool. Messages of this type received here are ignored.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

public class pClientMsgSendGuaJi : basePClientMsg {
    static pClientMsgSendGuaJi g_msglogin = null;

    public pClientMsgSendGuaJi()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_sendguaji;
    }

    public static pClientMsgSendGuaJi getMe()
    {
		if (g_msglogin == null) {
			g_msglogin = new pClientMsgSendGuaJi();
		}
		return g_msglogin;
	}
	
	//发送是否挂机消息
    public void SendGuajiToServer(bool isguaji)
    {
		NetOutgoingMessage nom = createOutMessage ();
        nom.Write((short)m_e_type);
        nom.Write(Account.getMe().getPlayId());
        nom.Write(isguaji);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

	public override void handle(NetIncomingMessage msg)
	{

	}
}
