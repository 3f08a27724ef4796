/*
 * Joins the ToString results of two objects; a null adds nothing, so (null, 5) gives "5".
 */
using System.Linq;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class TwoObjectConcatenation
    {
        internal static string Concat(object first, object second)
        {
            return string.Concat(first, second);
        }
    }
}
