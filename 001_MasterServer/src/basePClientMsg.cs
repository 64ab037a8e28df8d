/*
 * Base class for handlers of peer-to-peer room messages. Each subclass is registered in
 * clientMsgMgr under its m_e_type. Helpers convert floats to 16-bit fixed point with two decimals.
 * createOutMessage takes the master server peer if one exists, otherwise the client peer.
 */
using UnityEngine;
using Lidgren.Network;
using System;
using MSCommon;

public class basePClientMsg
{
    public DaluandouServerMessageType m_e_type = DaluandouServerMessageType.none;
    public basePClientMsg()
    {
    }
    public virtual void shutdown()
    {
    }
    public bool isServer()
    {
        return PSERVER.pServerRoomMgr.getMe().isServer();
    }
    public virtual void handle(NetIncomingMessage msg)
    {

    }
    public virtual void Update()
    {
    }
    private static Int16 kint16min = Int16.MinValue;
    private static Int16 kint16max = Int16.MaxValue;
    private static float kMultiplier =100f;
    public static Int16 FloatToInt16(float data)
    {
		// The value is scaled by 100, rounded and clamped to the Int16 range. For example, 1.234
		// becomes 123 and reads back as 1.23. A value of 400 gives 40000, which is clamped to
		// 32767 and reads back as 327.67.
		double outvalue = Math.Round(data * kMultiplier);
        double i = Math.Max(outvalue, kint16min);
        Int16 i2 = (Int16)Math.Min(i, kint16max);
        return i2;
    }
    public static float Int16ToFloat(Int16 data)
    {
        float value = data * 0.01f;
        return value;
    }
    public NetOutgoingMessage createOutMessage()
    {
       if (masterServer_P2PMgr.getMe().m_p2pNet!=null)
        {
            return masterServer_P2PMgr.getMe().m_p2pNet.CreateMessage();
        }
       else if (pClientMgr.getMe().m_p2pNetClient!=null)
        {
            return pClientMgr.getMe().m_p2pNetClient.CreateMessage();
        }
        // Returns null when neither peer exists, so callers have to check.
        return null;
    }
}
