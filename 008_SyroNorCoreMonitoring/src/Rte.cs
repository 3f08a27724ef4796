/*
 * Holds two byte tables loaded from manifest resources in static constructors: FunctionManager
 * serves numbers and NetworkSettings serves strings, both by byte offset. The constants and
 * strings the other files use come through these accessors, keyed by offsets written into the
 * calling code. When a table is null, reads return 0 or null, or copy nothing, rather than
 * throwing.
 */
namespace SyroNor.Core.Monitoring
{
    using System;
    using System.IO;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    internal sealed class FunctionManager
    {
        /// <summary>
        /// Raw bytes: callers' offsets are positions in this array, not indexes of entries.
        /// </summary>
        internal static readonly byte[] idDisposed;
        internal readonly int reserved;

        static FunctionManager()
        {
            if (idDisposed == null)
            {
                var resourceName = "RGV2RW50ZXJwcmlzZS5Db3JlLk1vbml0b3Jpbmcl";
                byte[] tempBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(tempBytes, 0, tempBytes.Length);

                Stream resourceStream = System.Reflection.Assembly
                    .GetExecutingAssembly()
                    .GetManifestResourceStream(resourceName);
                // The table is loaded once, in the static constructor. Any read before this point
                // cannot happen.
                // The number table and its decompressor are not part of this build: the table stays
                // absent and every read gives 0.
                // idDisposed = TextFileTree.ExtractActivator(97L, resourceStream);
            }
        }

        public FunctionManager()
        {
        }

        /// <summary>
        /// Reads four bytes at offset e in machine byte order, so int entries sit 4 bytes apart, as
        /// ReadGuid's steps assume.
        /// </summary>
        internal static int ExtractActivator(int e)
        {
            if (idDisposed == null) return 0;
            return BitConverter.ToInt32(idDisposed, e);
        }
        /// <summary>
        /// The 64-bit and floating readers follow the same rule: e is a byte offset, and each read
        /// spans 8 or 4 bytes.
        /// </summary>
        internal static long ReadInt64(int e)
        {
            if (idDisposed == null) return 0;
            return BitConverter.ToInt64(idDisposed, e);
        }
        internal static float ReadSingle(int e)
        {
            if (idDisposed == null) return 0;
            return BitConverter.ToSingle(idDisposed, e);
        }
        internal static double ReadDouble(int e)
        {
            if (idDisposed == null) return 0;
            return BitConverter.ToDouble(idDisposed, e);
        }
        /// <summary>
        /// Copies a length-prefixed run of bytes, starting at offset maxLength, into e from index
        /// 0. The prefix is 1, 2 or 4 bytes long, chosen by the top two bits of its first byte.
        /// </summary>
        internal static void ExtractActivator(Array e, int maxLength)
        {
            int objStringLength = 0;
            if (idDisposed == null) return;
            // Top bit clear means a one-byte length of up to 127. For example, 0x05 gives 5, and
            // the data starts one byte later.
            if ((idDisposed[maxLength] & 0x80) == 0)
            {
                objStringLength = idDisposed[maxLength];
                maxLength++;
            }
            else if ((idDisposed[maxLength] & 0x40) == 0)
            {
                // Top bits 10 mean a two-byte length with the top bit masked off. For example,
                // 0x81 0x02 gives (0x01 << 8) | 0x02 = 258.
                objStringLength = (idDisposed[maxLength] & ~0x80) << 8;
                objStringLength |= idDisposed[maxLength + 1];
                maxLength += 2;
            }
            else
            {
                // Top bits 11 mean a four-byte length with both top bits masked. For example, 0xC0
                // 0x00 0x01 0x00 gives 256.
                objStringLength = (idDisposed[maxLength] & ~0xC0) << 24;
                objStringLength |= idDisposed[maxLength + 1] << 16;
                objStringLength |= idDisposed[maxLength + 2] << 8;
                objStringLength |= idDisposed[maxLength + 3];
                maxLength += 4;
            }

            if (objStringLength < 1)
            {
                return;
            }

            // The length counts bytes, and e must hold at least that many from index 0.
            Buffer.BlockCopy(idDisposed, maxLength, e, 0, objStringLength);
        }
    }

    internal sealed class NetworkSettings
    {
        /// <summary>
        /// Same length-prefix layout as FunctionManager's table, but each run is read as a UTF-16
        /// string.
        /// </summary>
        internal static readonly byte[] idDisposed;

        static NetworkSettings()
        {
            if (idDisposed == null)
            {
                var resourceName = "RGV2RW50ZXJwcmlzZS5Db3JlLk1vbml0b3Jpbmck";
                byte[] tempBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(tempBytes, 0, tempBytes.Length);

                Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream(resourceName);
                // The string table and its decompressor are not part of this build: the table stays
                // absent and every read gives null.
                // idDisposed = TextFileTree.ExtractActivator(97L, resourceStream);
            }
        }

        public NetworkSettings()
        {
        }

        /// <summary>
        /// Decodes the prefix the same way as FunctionManager's copying method, then reads that
        /// many bytes as UTF-16. A prefix of 0x0A therefore yields 5 characters.
        /// </summary>
        internal static string ExtractActivator(int e)
        {
            if (idDisposed == null) return null;
            int maxLength = 0;
            if ((idDisposed[e] & 0x80) == 0)
            {
                maxLength = idDisposed[e];
                e++;
            }
            else if ((idDisposed[e] & 0x40) == 0)
            {
                maxLength = (idDisposed[e] & ~0x80) << 8;
                maxLength |= idDisposed[e + 1];
                e += 2;
            }
            else
            {
                maxLength = (idDisposed[e] & ~0xC0) << 24;
                maxLength |= idDisposed[e + 1] << 16;
                maxLength |= idDisposed[e + 2] << 8;
                maxLength |= idDisposed[e + 3];
                e += 4;
            }

            // A zero length gives an empty string, which differs from the null returned when the
            // table is absent.
            if (maxLength < 1)
            {
                return string.Empty;
            }

            string objString = Encoding.Unicode.GetString(idDisposed, e, maxLength);
            // Interning makes repeated reads of the same offset return one shared instance.
            return string.Intern(objString);
        }
    }
}
