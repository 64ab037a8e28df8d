// Stands in for the modified Lidgren's extra members on NetBuffer (m_data, WriteEx, Write(byte[], int), Write_group, Read_group), over the served Lidgren.Network 1.0.2.
// Group framing (both ends): each inner message is a variable-length UInt32 byte count (Lidgren's WriteVariableUInt32) followed by that many bytes.
using System.Runtime.CompilerServices;
using Lidgren.Network;

public static class LidgrenBufferEx
{
    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "m_data")]
    static extern ref byte[] DataField(NetBuffer b);

    extension(NetBuffer b)
    {
        public byte[] m_data
        {
            get => DataField(b);
            set => DataField(b) = value;
        }

        // appends the other message's whole written content; its read position is left as it is
        public void WriteEx(NetBuffer other) => b.Write(other);

        // writes the first length bytes of data
        public void Write(byte[] data, int length) => b.Write(data, 0, length);

        // appends one inner message; returns its size in bytes
        public int Write_group(NetBuffer inner)
        {
            int n = inner.LengthBytes;
            b.WriteVariableUInt32((uint)n);
            if (n > 0)
            {
                b.Write(inner.Data, 0, n);
            }
            return n;
        }

        // the next inner message's bytes; null when none is left
        public byte[] Read_group()
        {
            if (b.LengthBits - b.Position < 8)
            {
                return null;
            }
            uint n;
            if (!b.ReadVariableUInt32(out n) || n * 8L > b.LengthBits - b.Position)
            {
                return null;
            }
            return b.ReadBytes((int)n);
        }
    }
}
