/*
 * Keeps the 4v4 connection alive on clients. Update is skipped on the server and outside M4v4
 * mode. Otherwise it sends the local play id after each second that passes and counts the time
 * since the last heartbeat reply. handle resets that count, and UpdataExit reports a disconnect
 * once the count exceeds 15.
 */
using UnityEngine;
using Lidgren.Network;
internal class M4v4ClientMsgHeart : base4v4ClientMsg
{
    static M4v4ClientMsgHeart g_msglogin = null;
    public M4v4ClientMsgHeart()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_heart;
        
            
    }
    public static M4v4ClientMsgHeart getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgHeart();
            return g_msglogin;
        }
        return g_msglogin;
    }
    public override void shutdown()
    {
        g_msglogin = null;
    }

    public void SendStrToServer()
    {
        NetOutgoingMessage reqmsg = createOutMessage();
        if (reqmsg == null)
        {
            return;
        }
        reqmsg.Write((short)(int)m_e_type);
        reqmsg.Write(Account.getMe().getPlayId());
        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }

    public override void handle(NetIncomingMessage msg)
    {
        m_heartTime = 0;
    }
    public bool UpdataExit()
    {
        if (m_heartTime>15)
        {
            Singleton<p4v4ClientMgr>.getMe().m_uistop = false;
            Singleton<p4v4ClientMgr>.getMe().onDisconnected(null);
            return true;
        }
        return false;
    }
    public override void Update()
    {
        if (CommonConstants.isServer)
        {
            return;
        }
        if (xj_GameManager.getMe().GetMode()!=GameMode.M4v4)
        {
            return;
        }
        m_heartTime += Time.deltaTime;
        m_sendtime += Time.deltaTime;
        // A send happens once more than 1.0 of accumulated deltaTime has passed. Resetting to 0
        // drops the excess, so with 1.02 accumulated the 0.02 is lost and the interval runs
        // slightly over a second.
        if (m_sendtime>1.0f)
        {
            m_sendtime = 0;
            SendStrToServer();
        }
        UpdataExit();
    }
    /// <summary>
    /// Seconds since the last heartbeat reply, reset by handle; once above 15, it makes UpdataExit
    /// call onDisconnected.
    /// </summary>
    private float m_heartTime ;
    private float m_sendtime;
}
