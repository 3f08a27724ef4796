/*
 * Loads a byte table once from an embedded manifest resource and returns strings from it by
 * offset, each stored as a length prefix followed by UTF-16 bytes. The static constructor fills
 * the table before any lookup runs.
 */
using System.Reflection;

namespace SyroNor.Utility
{
    internal class TextFileDictionary
    {
        internal static readonly byte[] timerInitialized;
        static TextFileDictionary()
        {
            if (timerInitialized == null)
            {
                string s = "RGV2RW50ZXJwcmlzZS5VdGlsaXR5JA==";
                byte[] buffer = System.Convert.FromBase64String(s);
                s = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                // The resource name is the Base64 text decoded as UTF-8, and
                // CommandConverter.GenerateCondition turns that stream into the table.
                System.IO.Stream source = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                timerInitialized = CommandConverter.GenerateCondition(97L, source);
            }
        }

        public TextFileDictionary() { }

        internal static string GenerateCondition(int index)
        {
            int length = 0;

            // A first byte with the top bit clear is itself the length (0 to 127); top bits 10
            // give a big-endian 14-bit length over two bytes, and 11 a 30-bit length over four.
            // Example: 0x81 0x02 gives (1 << 8) | 2 = 258.
            if ((timerInitialized[index] & 0x80) == 0)
            {
                length = timerInitialized[index];
                ++index;
            }
            else if ((timerInitialized[index] & 0x40) == 0)
            {
                length = (timerInitialized[index] & ~0x80) << 8;
                length |= timerInitialized[index + 1];
                index += 2;
            }
            else
            {
                length = (timerInitialized[index] & ~0xC0) << 24;
                length |= timerInitialized[index + 1] << 16;
                length |= timerInitialized[index + 2] << 8;
                length |= timerInitialized[index + 3];
                index += 4;
            }

            if (length < 1) return string.Empty;

            // The length counts bytes, so 258 bytes decode to 129 characters.
            string outputValue = System.Text.Encoding.Unicode.GetString(timerInitialized, index, length);

            return string.Intern(outputValue);
        }
    }
}
