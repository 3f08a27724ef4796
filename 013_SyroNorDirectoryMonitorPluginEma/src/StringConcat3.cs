/*
 * Joins three strings in order, treating each null as empty, so "a", null and "c" give "ac".
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringConcat3 {
        internal static string Concat(string first, string second, string third) {
            return first + second + third;
        }
    }
}
