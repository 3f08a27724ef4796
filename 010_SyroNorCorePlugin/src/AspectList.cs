/*
 * Loads a second embedded resource into its own byte table, named by a different base64 string and
 * built by EmulatorTree the same way as in ActivatorProvider. The static readers return Int32,
 * Int64, float and double values found at a byte offset into that table. DeployForm(Array, int)
 * copies a length-prefixed run of bytes into a caller's array. QueueStack reads its thresholds,
 * expected values and GUID parts through DeployForm(int), so the offsets used there must match the
 * table's layout.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;


namespace SyroNor.Core.Plugin
{
    //-----------------------------------------------
    // A simple converter class for che data formats.
    //-----------------------------------------------
    class AspectList
    {
        // The resource stream that contains the datafile.
        internal static readonly byte[] fontList = null;
        readonly internal int b;
        static AspectList()
        {
            if (fontList == null)
            {
                string fileName = "RGV2RW50ZXJwcmlzZS5Db3JlLlBsdWdpbiU=";
                byte[] loc1 = Convert.FromBase64String(fileName);
                fileName = Encoding.UTF8.GetString(loc1, 0, loc1.Length);
                Stream dataStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
                fontList = EmulatorTree.DeployForm(97, dataStream);
            }
        }

        // Int32 value at the given offset.
        internal static int DeployForm(int fontList)
        {
            // The offset is a byte position, not an element index. BitConverter uses the machine's
            // byte order, and it throws when fewer than four bytes remain after the offset.
            return BitConverter.ToInt32(AspectList.fontList, fontList);
        }


        // Int64 value at the given offset.
        internal static long m(int fontList)
        {
            return BitConverter.ToInt64(AspectList.fontList, fontList);
        }


        // Float value at the given offset.
        internal static float n(int fontList)
        {
            return BitConverter.ToSingle(AspectList.fontList, fontList);
        }


        // Double value at the given offset.
        internal static double o(int fontList)
        {
            return BitConverter.ToDouble(AspectList.fontList, fontList);
        }


        // Array data at the given offset.
        internal static void DeployForm(Array fontList, int windowSet)
        {
            int count = 0;
            // Uses the same one-, two- or four-byte length prefix as
            // ActivatorProvider.DeployForm(int). A zero length copies nothing.
            if ((AspectList.fontList[windowSet] & 0x80) == 0)
            {
                count = AspectList.fontList[windowSet];
                windowSet++;
            }
            else if ((AspectList.fontList[windowSet] & 0x40) == 0)
            {
                count = (AspectList.fontList[windowSet] & ~0x80) << 8;
                count |= AspectList.fontList[windowSet + 1];
                windowSet += 2;
            }
            else
            {
                count = (AspectList.fontList[windowSet] & ~0xc0) << 24;
                count |= AspectList.fontList[windowSet + 1] << 16;
                count |= AspectList.fontList[windowSet + 2] << 8;
                count |= AspectList.fontList[windowSet + 3];
                windowSet += 4;
            }
            if (count < 1) return;
            // Buffer.BlockCopy counts bytes and writes from the start of the target. It throws if
            // the target is not an array of primitives or is smaller than count bytes.
            Buffer.BlockCopy(AspectList.fontList, windowSet, fontList, 0, count);
        }
    }
}
