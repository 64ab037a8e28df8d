/*
 * Measures round-trip time to the server. SendPingToPServer writes the own player id and stamps
 * _SendTime. When the reply arrives, handle subtracts that stamp from the arrival time. It passes
 * the result in milliseconds to PingEx and, when a fight room UI exists, to its ping icon.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;
using System;


class pClientMsgPing : basePClientMsg
{
    static pClientMsgPing Instance = null;

    /// <summary>
    /// Values are in milliseconds, because DateTime ticks are 100 ns and Ticks / 10000 converts
    /// them; e.g. sent at 5000 and received at 5080 gives a ping of 80.
    /// </summary>
    public long _SendTime = 0;
    public long _ReceiveTime = 0;
    public string _Ping;

    public pClientMsgPing()
    {
        m_e_type = DaluandouServerMessageType.ping_PServer;
    }

    public static pClientMsgPing getMe()
    {
        if (Instance == null)
        {
            Instance = new pClientMsgPing();
        }
        return Instance;
    }

    public void SendPingToPServer()
    {
        NetOutgoingMessage nom = createOutMessage();
        if (null == nom)
        {
            return;
        }
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        clientMsgMgr.getMe().Writtenpackage(nom);


        _SendTime = System.DateTime.Now.Ticks / 10000;
    }

    public override void handle(NetIncomingMessage msg)
    {
        _ReceiveTime = System.DateTime.Now.Ticks / 10000;
        long _Ptime=_ReceiveTime - _SendTime;
        _Ping = (_ReceiveTime - _SendTime).ToString();
        Singleton<PingEx>.getMe().SetPing(_Ping);
        if (ui_fightRoom.getMe() != null)
        {
            ui_fightRoom.getMe().InitPingIcon(_Ptime);
        }
    }
}
