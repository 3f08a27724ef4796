/*
 * Loads one embedded resource into the shared byte table ao and reads typed values and
 * length-prefixed byte runs from it by offset. Every numeric constant elsewhere that comes from
 * JZY.Y(offset) is read from this table, so offsets must stay in step with the resource's layout.
 */
namespace A
{
    using System;
    using System.IO;
    using System.Reflection;
    internal class JZY
    {
        internal static readonly byte[] ao;
        internal readonly int ap;
        static JZY()
        {
            // The table is filled once per process, and only through EZY.Y with the same argument
            // that DZY uses for its resource.
            if (JZY.ao == null)
            {
                string resourceName = "RGV2RW50ZXJwcmlzZS5VdGlsaXR5JQ==";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                JZY.ao = EZY.Y(97L, stream);
            }
        }
        /// <summary>
        /// BitConverter reads in the machine's byte order, so the offsets assume the table was
        /// written in that order.
        /// </summary>
        internal static int Y(int offset)
        {
            return BitConverter.ToInt32(JZY.ao, offset);
        }
        internal static long afc(int offset)
        {
            return BitConverter.ToInt64(JZY.ao, offset);
        }
        internal static float afd(int offset)
        {
            return BitConverter.ToSingle(JZY.ao, offset);
        }
        internal static double afe(int offset)
        {
            return BitConverter.ToDouble(JZY.ao, offset);
        }
        /// <summary>
        /// The length prefix uses one, two or four bytes. With the top bit clear, the byte itself
        /// is the length (0 to 127). With the top two bits 10, the length has 14 bits over two
        /// bytes, e.g. 0x81 0x02 gives (1 &lt;&lt; 8) | 2 = 258. With the top two bits 11, the
        /// length has 30 bits over four bytes.
        /// </summary>
        internal static void Y(Array destination, int offset)
        {
            int length = 0;
            if ((JZY.ao[offset] & 128) == 0)
            {
                length = (int)JZY.ao[offset];
                offset++;
            }
            else if ((JZY.ao[offset] & 64) == 0)
            {
                length = ((int)(JZY.ao[offset] & 127) << 8);
                length |= (int)JZY.ao[offset + 1];
                offset += 2;
            }
            else
            {
                length = ((int)(JZY.ao[offset] & 63) << 24);
                length |= (int)JZY.ao[offset + 1] << 16;
                length |= (int)JZY.ao[offset + 2] << 8;
                length |= (int)JZY.ao[offset + 3];
                offset += 4;
            }
            // A zero length leaves destination unchanged; otherwise length bytes after the prefix
            // are copied into destination starting at index 0.
            if (length < 1)
            {
                return;
            }
            Buffer.BlockCopy(JZY.ao, offset, destination, 0, length);
        }
    }
}
