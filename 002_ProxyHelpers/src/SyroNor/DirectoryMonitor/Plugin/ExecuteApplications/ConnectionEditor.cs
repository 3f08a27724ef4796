/*
 * Loads a byte table once in the static constructor from a manifest resource. The resource name is
 * Base64 text decoded as UTF-8. FindConfig reads length-prefixed UTF-16 strings from the table by
 * offset and interns each one, so repeated reads of one offset return the same instance.
 */
#pragma warning disable 1591
namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications {
    using System;
    using System.IO;
    using System.Reflection;
    
    
    /// <summary>
    ///  Utility class for embedded resources
    /// </summary>
    sealed internal class ConnectionEditor {
        
        static ConnectionEditor() {
            if ((ConnectionEditor.data == null)) {
                string T = "RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5FeGVjdXRlQXBwbGljYXRpb25zJA==";
                byte[] P = System.Convert.FromBase64String(T);
                T = System.Text.Encoding.UTF8.GetString(P, 0, P.Length);
                Assembly V = Assembly.GetExecutingAssembly();
                Stream st = V.GetManifestResourceStream(T);
                // The resource stream goes through FunctionService.FindConfig with 97, and the
                // bytes it returns become the table.
                ConnectionEditor.data = FunctionService.FindConfig(97, st);
            }
        }

        internal static readonly byte[] data;

        /// <summary>
        /// Reads a length prefix at offset, then that many bytes as UTF-16. With the high bit clear
        /// the prefix is one byte: 0x0A gives 10 bytes, 5 characters. With the top bits 10 it is
        /// two bytes with bit 7 cleared: 0x81 0x02 gives 258. With the top bits 11 it is four bytes
        /// with bits 7 and 6 cleared.
        /// </summary>
        internal static string FindConfig(int offset) {
            int h = 0;
            // The table resource is not part of this build: with no data every read gives null.
            if ((ConnectionEditor.data == null)) {
                return null;
            }
            if (((ConnectionEditor.data[offset] & 128) == 0)) {
                h = ConnectionEditor.data[offset];
                offset = (offset + 1);
            }
            else {
                if (((ConnectionEditor.data[offset] & 64) == 0)) {
                    h = ((ConnectionEditor.data[offset] & -129) << 8);
                    h = (h | ConnectionEditor.data[(offset + 1)]);
                    offset = (offset + 2);
                }
                else {
                    h = ((ConnectionEditor.data[offset] & -193) << 24);
                    h = (h | (ConnectionEditor.data[(offset + 1)] << 16));
                    h = (h | (ConnectionEditor.data[(offset + 2)] << 8));
                    h = (h | ConnectionEditor.data[(offset + 3)]);
                    offset = (offset + 4);
                }
            }
            // A length below 1 returns the empty string without reading any text.
            if ((h < 1)) {
                return string.Empty;
            }
            string S = System.Text.Encoding.Unicode.GetString(ConnectionEditor.data, offset, h);
            return string.Intern(S);
        }
    }
}
#pragma warning restore 1591
