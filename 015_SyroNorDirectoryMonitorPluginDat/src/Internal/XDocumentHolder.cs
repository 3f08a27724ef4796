/*
 * A single shared static slot for an XDocument, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class XDocumentHolder
    {
        internal static System.Xml.Linq.XDocument Value;
    }
}
