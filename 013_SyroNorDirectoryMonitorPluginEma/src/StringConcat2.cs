/*
 * Joins two strings, treating a null argument as empty, so null plus "a" gives "a".
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringConcat2 {
        internal static string Concat(string first, string second) {
            return first + second;
        }
    }
}
