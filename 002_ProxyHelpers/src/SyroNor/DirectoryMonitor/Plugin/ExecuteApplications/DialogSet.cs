/*
 * Loads a second byte table once in the static constructor from another manifest resource, whose
 * name is also Base64 text decoded as UTF-8. Callers read fixed-width numbers from it by byte
 * offset, or copy a length-prefixed run of bytes into an array. The offsets callers pass must
 * match the table's layout, since nothing checks what kind of value sits there.
 */
namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.IO;
    using System.Reflection;

    internal sealed class DialogSet
    {
        internal static readonly byte[] data;

        internal readonly int reserved;

        static DialogSet()
        {
            if (DialogSet.data == null)
            {
                string T = "RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5FeGVjdXRlQXBwbGljYXRpb25zJQ==";
                byte[] P = Convert.FromBase64String(T);
                T = System.Text.Encoding.UTF8.GetString(P, 0, P.Length);

                var V = Assembly.GetExecutingAssembly();
                Stream st = V.GetManifestResourceStream(T);
                // The stream goes through FunctionService.FindConfig with 97, and the bytes it
                // returns become the table.
                DialogSet.data = FunctionService.FindConfig(97, st);
            }
        }

        #region Internal Methods

        /// <summary>
        /// Reads four little-endian bytes at the offset; the offset plus 4 must fit within data.
        /// </summary>
        // The table resource is not part of this build: with no data every read gives the default.
        internal static int FindConfig(int offset) { return DialogSet.data == null ? 0 : BitConverter.ToInt32(DialogSet.data, offset); }
        /// <summary>
        /// The same pattern reads an 8-byte long, a 4-byte float and an 8-byte double; BitConverter
        /// throws when fewer than that many bytes remain after offset.
        /// </summary>
        internal static long ba(int offset) { return DialogSet.data == null ? 0 : BitConverter.ToInt64(DialogSet.data, offset); }
        internal static float bb(int offset) { return DialogSet.data == null ? 0 : BitConverter.ToSingle(DialogSet.data, offset); }
        internal static double bc(int offset) { return DialogSet.data == null ? 0 : BitConverter.ToDouble(DialogSet.data, offset); }

        /// <summary>
        /// Reads the same one-, two- or four-byte length prefix as ConnectionEditor.FindConfig.
        /// Buffer.BlockCopy then copies that many bytes to the start of destination, which must be
        /// a primitive-type array at least that many bytes long, or BlockCopy throws.
        /// </summary>
        internal static void FindConfig(System.Array destination, int offset)
        {
            var h = 0;
            if (DialogSet.data == null)
            {
                return;
            }

            if ((DialogSet.data[offset] & 128) == 0)
            {
                h = DialogSet.data[offset++];
            }
            else if ((DialogSet.data[offset] & 64) == 0)
            {
                h = ((DialogSet.data[offset++] & -129) << 8) | DialogSet.data[offset++];
            }
            else
            {
                h = ((DialogSet.data[offset++] & -193) << 24) |
                     (DialogSet.data[offset++] << 16) |
                     (DialogSet.data[offset++] << 8) |
                     DialogSet.data[offset++];
            }

            // A zero length copies nothing, so destination keeps its earlier contents.
            if (h < 1)
            {
                return;
            }

            Buffer.BlockCopy(DialogSet.data, offset, destination, 0, h);
        }

        #endregion Internal Methods
    }
}
