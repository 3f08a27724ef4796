/*
 * A single shared static slot for any object, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ObjectHolder
    {
        internal static object Value;
    }
}
