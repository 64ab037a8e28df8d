using Lidgren.Network;

using System;

using UnityEngine;

/// <summary>
/// Base for every client message handler. p4v4ClientMsgMgr registers each handler under m_e_type
/// and calls its virtual shutdown, handle and Update hooks. The static helpers pack floats into
/// 16-bit fixed point, and createOutMessage takes a message from whichever network peer exists.
/// </summary>
public class base4v4ClientMsg
{
    public MSCommon.Mode4v4ServerMessageType m_e_type = MSCommon.Mode4v4ServerMessageType.none;
    public base4v4ClientMsg()
    {

    }

    public virtual void shutdown()
    {

    }

    public virtual void handle(Lidgren.Network.NetIncomingMessage msg)
    {

    }

    public virtual void Update()
    {
    }


    static short kint16min = -32768;
    static short kint16max = 32767;
    static float kMultiplier = 100.0f;

    /// <summary>
    /// The value is scaled by 100, rounded and then clamped to the short range. For example, 1.234
    /// becomes 123, 400 becomes 32767 and -500 becomes -32768, so only about ±327.67 survives the
    /// trip.
    /// </summary>
    public static short FloatToInt16(float data)
    {
        double num = System.Math.Round(data * kMultiplier);
        double num2 = System.Math.Max(num, (double)kint16min);
        short num3 = (short)System.Math.Min(num2, kint16max);
        {
            if (num3 == kint16max)
            {
                return num3;
            }
        }
        return num3;
    }

    /// <summary>
    /// Reverses FloatToInt16 at a resolution of 0.01. For example, 123 becomes 1.23.
    /// </summary>
    public static float Int16ToFloat(short data)
    {
        float value = data * 0.01f;
        return value;
    }

    /// <summary>
    /// The client peer is preferred, then the in-process server peer. null is returned when neither
    /// exists.
    /// </summary>
    public Lidgren.Network.NetOutgoingMessage createOutMessage()
    {
        if (p4v4ClientMgr.getMe().m_p2pNetClient != null)
        {
            return p4v4ClientMgr.getMe().createOutMessage();
        }
        else if (Mode4v4.M4v4ServerMgr.getMe().m_p2pNet_M4v4 != null)
        {
            return Mode4v4.M4v4ServerMgr.getMe().m_p2pNet_M4v4.CreateMessage();
        }

        return null;
    }

    /// <summary>
    /// The message is only queued here. It goes out with the next batch in p4v4ClientMsgMgr.Update.
    /// </summary>
    public void sendToServer(Lidgren.Network.NetOutgoingMessage regMsg)
    {
        p4v4ClientMsgMgr.getMe().Writtenpackage(regMsg);
    }
}
