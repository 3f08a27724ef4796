/*
 * Loads one embedded resource into a byte table in the static constructor and reads
 * length-prefixed UTF-16 strings from it by byte offset. The resource name is decoded from a
 * base64 string, and EmulatorTree turns the stream into bytes, so DeployForm(int) works only after
 * that load succeeds.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;

namespace SyroNor.Core.Plugin
{
    //-----------------------------------------------
    // A class to fetch data from the resource file.
    //-----------------------------------------------
    class ActivatorProvider
    {
        /// The resource stream that contains the datafile.
        internal static readonly byte[] fontList = null;
        static ActivatorProvider()
        {
            if (fontList == null)
            {
                string fileName = "RGV2RW50ZXJwcmlzZS5Db3JlLlBsdWdpbiQ=";
                byte[] loc1 = Convert.FromBase64String(fileName);
                fileName = Encoding.UTF8.GetString(loc1, 0, loc1.Length);
                Stream dataStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
                fontList = EmulatorTree.DeployForm(97, dataStream);
            }
        }
        /// String fileName.
        internal static string DeployForm(int fontList)
        {
            int count = 0;
            // The first byte sets the prefix size. With the high bit clear it is a one-byte length
            // of 0 to 127. With bits 10 it is a 14-bit length over two bytes. With bits 11 it is a
            // 30-bit length over four bytes. For example, 0x81 0x02 gives (0x01 << 8) | 0x02 =
            // 258.
            if ((ActivatorProvider.fontList[fontList] & 0x80) == 0)
            {
                count = ActivatorProvider.fontList[fontList];
                fontList++;
            }
            else if ((ActivatorProvider.fontList[fontList] & 0x40) == 0)
            {
                count = (ActivatorProvider.fontList[fontList] & ~0x80) << 8;
                count |= ActivatorProvider.fontList[fontList + 1];
                fontList += 2;
            }
            else
            {
                count = (ActivatorProvider.fontList[fontList] & ~0xc0) << 24;
                count |= ActivatorProvider.fontList[fontList + 1] << 16;
                count |= ActivatorProvider.fontList[fontList + 2] << 8;
                count |= ActivatorProvider.fontList[fontList + 3];
                fontList += 4;
            }
            if (count < 1) return string.Empty;
            // The length counts bytes, not characters, so 258 bytes decode as 129 UTF-16 code
            // units. Intern makes equal strings share one instance.
            string value = Encoding.Unicode.GetString(ActivatorProvider.fontList, fontList, count);
            return string.Intern(value);
        }
    }
}
