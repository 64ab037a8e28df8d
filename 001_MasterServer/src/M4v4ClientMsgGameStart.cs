/*
 * Announces and handles the 4v4 match start. Send writes only the message type. handle starts the
 * game in M4v4Mgr, calls DeductWeapon on the matching UI, hides that UI and sends a deleteTili
 * request with the value 10.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgGameStart : base4v4ClientMsg
{
    static M4v4ClientMsgGameStart g_msglogin = null;
    public M4v4ClientMsgGameStart()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.GameStart;
    }
    public static M4v4ClientMsgGameStart getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgGameStart();
            return g_msglogin;
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public void Send()
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        M4v4Mgr.getMe().ClientStartGame();
        ui_4v4Pipei.getMe().DeductWeapon();
        ui_4v4Pipei.ShowOrHide(false);
        MasterServer.deleteTili.getMe().send(10);//扣除体力
    }
}
