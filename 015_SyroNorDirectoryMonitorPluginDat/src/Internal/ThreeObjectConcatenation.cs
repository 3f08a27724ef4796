/*
 * Joins the ToString results of three objects; a null adds nothing, so (1, null, "a") gives "1a".
 */
using System.Linq;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ThreeObjectConcatenation
    {
        internal static string Concat(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }
    }
}
