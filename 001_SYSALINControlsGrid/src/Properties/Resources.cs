namespace SYSALIN.Controls.Grid.Properties
{
    using System;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Images of the grid. The busy image is drawn in code (no image files are shipped): an
    /// animated GIF of eight dots going round, so ImageAnimator can animate it.
    /// </summary>
    internal static class Resources
    {
        private const int Size = 24;
        private const int Frames = 8;

        private static Image busyWait;

        internal static Image BusyWait
        {
            get
            {
                if (busyWait == null)
                {
                    busyWait = Image.FromStream(new MemoryStream(CreateBusyWaitGif()));
                }

                return busyWait;
            }
        }

        /// <summary>
        /// Writes a GIF89a with a four-colour palette. The LZW data uses 8-bit codes with a clear
        /// code every 100 pixels, so the code table never grows and each code is one byte.
        /// </summary>
        private static byte[] CreateBusyWaitGif()
        {
            MemoryStream gif = new MemoryStream();
            BinaryWriter w = new BinaryWriter(gif);
            w.Write(new[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' });
            w.Write((ushort)Size);
            w.Write((ushort)Size);
            w.Write(new byte[] { 0xF1, 0, 0 }); // global table of 4 colours
            w.Write(new byte[] { 255, 255, 255, 215, 215, 215, 150, 150, 150, 60, 60, 60 });
            w.Write(new byte[] { 0x21, 0xFF, 11 });
            w.Write(System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0"));
            w.Write(new byte[] { 3, 1, 0, 0, 0 }); // loop for ever
            for (int frame = 0; frame < Frames; frame++)
            {
                w.Write(new byte[] { 0x21, 0xF9, 4, 0x04, 10, 0, 0, 0 }); // 100 ms per frame
                w.Write((byte)0x2C);
                w.Write((ushort)0);
                w.Write((ushort)0);
                w.Write((ushort)Size);
                w.Write((ushort)Size);
                w.Write((byte)0);
                w.Write((byte)7); // LZW minimum code size: codes are 8 bits
                MemoryStream codes = new MemoryStream();
                for (int i = 0; i < Size * Size; i++)
                {
                    if (i % 100 == 0)
                    {
                        codes.WriteByte(128); // clear code
                    }

                    codes.WriteByte(GetPixel(i % Size, i / Size, frame));
                }

                codes.WriteByte(129); // end of information
                byte[] data = codes.ToArray();
                for (int offset = 0; offset < data.Length; offset += 255)
                {
                    int count = Math.Min(255, data.Length - offset);
                    w.Write((byte)count);
                    w.Write(data, offset, count);
                }

                w.Write((byte)0);
            }

            w.Write((byte)0x3B);
            return gif.ToArray();
        }

        /// <summary>Palette index of a pixel: dots on a circle, the current one dark, its trail grey.</summary>
        private static byte GetPixel(int x, int y, int frame)
        {
            for (int dot = 0; dot < Frames; dot++)
            {
                double angle = dot * 2 * Math.PI / Frames;
                double cx = (Size / 2.0) + (8 * Math.Cos(angle));
                double cy = (Size / 2.0) + (8 * Math.Sin(angle));
                if (((x + 0.5 - cx) * (x + 0.5 - cx)) + ((y + 0.5 - cy) * (y + 0.5 - cy)) <= 6.5)
                {
                    int age = (frame - dot + Frames) % Frames;
                    return (byte)(age == 0 ? 3 : age == 1 ? 2 : 1);
                }
            }

            return 0;
        }
    }
}
