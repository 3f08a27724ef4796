/*
 * Compares two strings by ordinal content; two nulls are equal, null versus "" is not.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringEquality {
        internal static bool AreEqual(string left, string right) {
            return left == right;
        }
    }
}
