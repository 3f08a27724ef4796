/*
 * Joins the string forms of two objects; a null argument contributes an empty string.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class ObjectConcatenator
    {
        internal static string Concat(object first, object second) =>
            string.Concat(first, second);


    }
}
