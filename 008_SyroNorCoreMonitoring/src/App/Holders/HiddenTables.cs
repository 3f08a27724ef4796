// The obfuscator's constant and string tables (read by IntConstants and ResourceStringTable) are
// manifest resources that are not in the repository. These readers therefore find no table and
// give the type's default (0 / null), as the project rules ask; nothing is decoded or guessed.
namespace App.Holders
{
    internal static class IntConstants
    {
        internal static int Get(int index)
        {
            return 0;
        }

        internal static int GetInt(int index)
        {
            return 0;
        }

        internal static double GetDouble(int index)
        {
            return 0d;
        }
    }

    internal static class ResourceStringTable
    {
        internal static string GetResourceString(int index)
        {
            return null;
        }
    }
}
