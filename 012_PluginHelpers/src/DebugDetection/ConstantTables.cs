using System.IO;

namespace DebugDetection
{
    /// <summary>
    /// Reader of the assembly's constant table. The table resource is not part of this build, so
    /// every read gives the type's default.
    /// </summary>
    internal static class IntConstants
    {
        internal static int GetValue(int offset)
        {
            return 0;
        }
    }

    /// <summary>
    /// Reader of the assembly's string table. The table resource is not part of this build, so
    /// every read gives null.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int offset)
        {
            return null;
        }
    }

    /// <summary>
    /// Reader of an embedded, encoded resource. No decoder is part of this build: nothing is read.
    /// </summary>
    internal static class StreamBytes
    {
        internal static byte[] ReadAll(long key, Stream stream)
        {
            return null;
        }
    }
}
