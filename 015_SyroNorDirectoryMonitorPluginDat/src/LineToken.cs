using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// Byte Conversion.
    /// </summary>
    /// <remarks>
    /// Reads numeric constants from a table loaded from an embedded resource.
    /// </remarks>
    internal sealed class LineToken
    {
        /// <summary>
        /// Binary constant manager.
        /// </summary>
        internal static readonly byte[] names;

        internal readonly int f;

		/// <summary>
		/// Loads the binary constant manager.
		/// </summary>
        static LineToken()
        {
            // The null check runs only once, because a static constructor runs once per type.
            if (names == null)
            {
				var encodedName = Convert.FromBase64String("RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5EYXRhYmFzZSU=");
				string resourceName = Encoding.UTF8.GetString(encodedName, 0, encodedName.Length);
				
                // If the resource is missing this stream is null, and the table cannot be loaded.
                // The table and its decoder (DatabaseContext) are not in this build, so names stays
                // null and every read below gives the type's default.
                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            }
        }

        /// <summary>
        /// Gets the <see cref="T:System.Int32"/> value at the specified byte index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the <see cref="T:System.Int32"/> value at the specified byte index.</returns>
        internal static int FindConfig(int index)
        {
             // The index is a byte offset, not an element number. Four bytes are read in the
             // machine's byte order, so consecutive Int32 entries sit 4 apart (316, 320, 324).
             if (names == null) return 0;
             return BitConverter.ToInt32(names, index);
        }

        /// <summary>
        /// Gets the <see cref="T:System.Int64"/> value at the specified byte index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the <see cref="T:System.Int64"/> value at the specified byte index.</returns>
        internal static long av(int index)
        {
            if (names == null) return 0;
            return BitConverter.ToInt64(names, index);
        }

        /// <summary>
        /// Gets the <see cref="T:System.Single"/> value at the specified byte index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the <see cref="T:System.Single"/> value at the specified byte index.</returns>
        internal static float aw(int index)
        {
            if (names == null) return 0;
            return BitConverter.ToSingle(names, index);
        }

        /// <summary>
        /// Gets the <see cref="T:System.Double"/> value at the specified byte index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the <see cref="T:System.Double"/> value at the specified byte index.</returns>
        internal static double ax(int index)
        {
            if (names == null) return 0;
            return BitConverter.ToDouble(names, index);
        }

        /// <summary>
        /// Copies a length-prefixed block of bytes from the binary constant manager.
        /// </summary>
        /// <param name="destination">The array to be written to.</param>
        /// <param name="index">The byte index of the length prefix.</param>
        internal static void FindConfig(Array destination, int index)
        {
            int length = 0;
            if (names == null) return;
            // The length prefix is 1, 2 or 4 bytes long. With the top bit clear it is one byte,
            // giving 0 to 127.
            if ((names[index] & 0x80) == 0)
            {
                length = names[index];
                index++;
            }
            else if ((names[index] & 0x40) == 0)
            {
                length = (names[index] & ~0x80) << 8;
                length |= names[index + 1];
                index += 2;
            }
            else
            {
                length = (names[index] & ~0xC0) << 24;
                length |= names[index + 1] << 16;
                length |= names[index + 2] << 8;
                length |= names[index + 3];
                index += 4;
            }
			// A zero length copies nothing and leaves destination unchanged.
			if (length < 1) return; 
			// The length is counted in bytes, so destination must hold at least that many bytes.
			Buffer.BlockCopy(names, index, destination, 0, length);
        }
    }
}
