// Stands in for the modified Lidgren's extra member NetOutgoingMessage.m_messageType, over the served Lidgren.Network 1.0.2.
// The field's type (NetMessageType) is internal to the package, so it is shown as its underlying byte.
using System;
using System.Reflection;
using Lidgren.Network;

public static class LidgrenOutgoingMessageEx
{
    static readonly FieldInfo s_messageType = typeof(NetOutgoingMessage).GetField("m_messageType", BindingFlags.Instance | BindingFlags.NonPublic);

    extension(NetOutgoingMessage m)
    {
        public byte m_messageType
        {
            get => Convert.ToByte(s_messageType.GetValue(m));
            set => s_messageType.SetValue(m, Enum.ToObject(s_messageType.FieldType, value));
        }
    }
}
