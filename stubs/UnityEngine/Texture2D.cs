// Stand-in for Unity's UnityEngine.Texture2D (engine not available here): pixels in memory, encoded as a real PNG.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height)
        {
            base.width = width; base.height = height;
            m_pixels = new Color[width * height];
        }

        // 8-bit RGBA, rows top to bottom (Unity's row 0 is the bottom).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = m_pixels[y * width + x];
                    raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BE(ihdr, 0, width); BE(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte B(float v) => (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f);
        static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BE(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
            foreach (byte b in data) crc = Crc(crc, b);
            var tail = new byte[4];
            BE(tail, 0, (int)~crc);
            s.Write(tail);
        }
        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
