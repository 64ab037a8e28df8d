/*
 * Keeps a logged-in client's link alive. Update sends a heartbeat whenever more than 3 seconds of
 * send time build up, and it counts the time since the last reply. handle() zeroes that count;
 * once the count passes 15 seconds, UpdataExit reports a disconnect.
 */
using UnityEngine;

using Lidgren.Network;


class pClientMsgHeart : basePClientMsg
{
    static pClientMsgHeart g_msglogin = null;


    float m_loopSendTime = 0;
    float m_heartTime = 0;
    public pClientMsgHeart()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_heartJump;
        m_heartTime = 0;
    }
    
    public static pClientMsgHeart getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgHeart();
        }

        return g_msglogin;
    }

    public override void shutdown()
    {

        m_heartTime = 0;
    }


    public bool SendHeartMsgToPserver()
    {
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        clientMsgMgr.getMe().Writtenpackage(msg);

        return true;
    }
    public void addHeartTime()
    {
        // Setting 150 makes the next Update pass the 3-second check, so a heartbeat goes out at
        // once.
        m_loopSendTime = 150;
    }
    public override void Update()
    {
        if (CommonConstants.isServer)
            return;

        if (!clientMsgLogin.getMe().m_islogin_pclient)
            return;

        m_loopSendTime += Time.deltaTime;
        if (m_loopSendTime > 3)
        {
            SendHeartMsgToPserver();
            m_loopSendTime = 0;
        }
        // This counts from the last reply, not the last send, so a server that stops answering
        // reaches the 15-second limit.
        m_heartTime += Time.deltaTime;

        UpdataExit();
    }
    public bool UpdataExit()
    {
        if (m_heartTime > 15)
        {
            // Returns true, and repeats the disconnect, on each call until handle() or shutdown()
            // zeroes m_heartTime.
            pClientMgr.getMe().m_uistop = false;
            pClientMgr.getMe().onDisconnectedDaLuanDou();
            return true;
        }
        return false;
    }
    public override void handle(NetIncomingMessage msg)
    {

        m_heartTime = 0;
       
    }
}
