using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// String table manager.
    /// </summary>
    /// <remarks>
    /// Reads length-prefixed strings from a table loaded from an embedded resource.
    /// </remarks>
    internal sealed class ServerService
    {
        /// <summary>
        /// String table data.
        /// </summary>
        internal static readonly byte[] names;

        /// <summary>
        /// Loads the string table.
        /// </summary>
        static ServerService()
        {
            if (names == null)
            {
                var encodedName = Convert.FromBase64String("RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5EYXRhYmFzZSQ=");
                string resourceName = Encoding.UTF8.GetString(encodedName, 0, encodedName.Length);
                
                // The table and its decoder (DatabaseContext) are not in this build, so names stays
                // null and every read below gives null.
                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            }
        }

        /// <summary>
        /// Gets the string loaded at the specified byte index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the string loaded at the specified byte index.</returns>
        internal static string FindConfig(int index)
        {
            int length = 0;
            if (names == null) return null;

            // The prefix uses the same 1, 2 or 4 byte scheme as LineToken. For example, a single
            // byte 0x0A means 10 bytes follow.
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

            if (length < 1)
            {
                return string.Empty;
            }

            // The length counts bytes, not characters. UTF-16 uses two bytes per character, so 10
            // bytes give 5 characters.
            var returnValue = Encoding.Unicode.GetString(names, index, length);
            // The string is interned so repeated lookups of the same entry share one instance.
            return string.Intern(returnValue);
        }
    }
}
