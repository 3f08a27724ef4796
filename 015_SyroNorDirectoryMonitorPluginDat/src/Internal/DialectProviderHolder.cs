/*
 * A single shared static slot for an OrmLite dialect provider, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DialectProviderHolder
    {
        internal static ServiceStack.OrmLite.IOrmLiteDialectProvider Value;
    }
}
