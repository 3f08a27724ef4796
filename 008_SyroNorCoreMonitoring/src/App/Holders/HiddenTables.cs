// The obfuscator's constant and string tables (read by IntConstants and ResourceStringTable, which
// hand on to this part's readers in Rte.cs) are manifest resources that are not in the repository.
// The readers therefore find no table and give the type's default (0 / null); nothing is decoded
// or guessed.
namespace App.Holders
{
    internal static class IntConstants
    {
        internal static int Get(int index)
        {
            return SyroNor.Core.Monitoring.FunctionManager.ExtractActivator(index);
        }

        internal static int GetInt(int index)
        {
            return SyroNor.Core.Monitoring.FunctionManager.ExtractActivator(index);
        }

        internal static double GetDouble(int index)
        {
            return SyroNor.Core.Monitoring.FunctionManager.ReadDouble(index);
        }
    }

    internal static class ResourceStringTable
    {
        internal static string GetResourceString(int index)
        {
            return SyroNor.Core.Monitoring.NetworkSettings.ExtractActivator(index);
        }
    }
}
