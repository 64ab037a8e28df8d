/*
 * Asks for the client to be connected to a room server at a given IP and port, and on a positive
 * reply starts the regular room login through clientMsgLogin. The message type is the cast value
 * set in the constructor, not a named enum member.
 */
using UnityEngine;

using Lidgren.Network;


class clientMsgLoginZZ : basePClientMsg
{
    static clientMsgLoginZZ g_msglogin = null;

    public clientMsgLoginZZ()
    {
        m_e_type = (MSCommon.DaluandouServerMessageType)(-10001);
    }
    
    public static clientMsgLoginZZ getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new clientMsgLoginZZ();
        }

        return g_msglogin;
    }
    public override void Update()
    {

    }
    public bool login(int _playid, string roomserverip, int roomserverport)
    {
        ui_netConnecting.setString("登录房间中...");
        logMgr.log("登录房间中...IP：" + roomserverip);
        logMgr.log("登录房间中...port:" + roomserverport);
        NetOutgoingMessage msg = createOutMessage();

        msg.Write((short)m_e_type);
        msg.Write(_playid);

        msg.Write(roomserverip);
        msg.Write(roomserverport);

        // Sent with sendMsgToPServer, unlike the other messages here, which go through
        // Writtenpackage.
        clientMsgMgr.getMe().sendMsgToPServer(msg);

        return true;
    }

    public override void handle(NetIncomingMessage msg)
    {
        // A false result is passed to onDisconnected; the log line at the end runs either way.
        bool logRet = msg.ReadBoolean();
        if(!logRet)
        {
            pClientMgr.getMe().onDisconnected(msg);
        }
        else
        {
            clientMsgLogin.getMe().login();
        }
        logMgr.log("login zhongzuan ok!");
    }
}
