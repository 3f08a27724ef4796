/*
 * Holds a UserInformation value in a static field, null until assigned.
 */
using SyroNor.Core.Plugin;
namespace App.Holders
{
    internal sealed class UserHolder
    {
        internal static SyroNor.Core.Plugin.UserInformation CurrentUser;
    }
}
