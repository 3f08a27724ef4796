/*
 * Returns a new string array of the given length with every element null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class StringArrayFactory
    {
        internal static string[] Create(int length)
        {
            return new string[length];
        }
    }
}
