/*
 * Static slot sharing one StringReader, so its read position is common to every user.
 */
using System.IO;

namespace SyroNor.Utility.Internal
{
    internal sealed class SharedStringReader
    {
        internal static StringReader Value;
    }
}
