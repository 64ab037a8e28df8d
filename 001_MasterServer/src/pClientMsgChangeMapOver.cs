/*
 * Closes the map-change handshake. A client sends its player id and shows a waiting notice. The
 * reply hides the notice, requests player creation through pClientMsgCreatePlayer, sends
 * deleteTili with 1, and opens the tili purchase dialog when CanUseTili(4) is false.
 */
using Lidgren.Network;

class pClientMsgChangeMapOver : basePClientMsg
{
    static pClientMsgChangeMapOver Instance = null;
    public pClientMsgChangeMapOver()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_changemapover;
    }

    public static pClientMsgChangeMapOver getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgChangeMapOver();
        }
        return Instance;
    }

    public void SendMSgToPserver(int playerid)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(playerid);
        clientMsgMgr.getMe().Writtenpackage(msg);

        // The waiting notice stays up until handle receives the reply and hides it.
        ui_netConnecting.ShowOrHide(true);
        ui_netConnecting.setString("等待其他玩家加入...");
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        ui_netConnecting.ShowOrHide(false);

        pClientMsgCreatePlayer.getMe().Send();

        MasterServer.deleteTili.getMe().send(1);

        if (!Account.getMe().CanUseTili(4))
        {
            //开启购买次数弹出框
            Account.getMe().GouMaiTili();
        }
    }
}
