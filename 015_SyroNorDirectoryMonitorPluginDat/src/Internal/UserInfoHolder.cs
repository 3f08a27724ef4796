/*
 * A single shared static slot for a Model.UserInfo, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class UserInfoHolder
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.Model.UserInfo Value;
    }
}
