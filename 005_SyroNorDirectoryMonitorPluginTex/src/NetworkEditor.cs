/*
 * Converts a string to an XName through the implicit string conversion of System.Xml.Linq; null
 * gives null.
 */
using SyroNor.Utility.Xml;
using System.Xml.Linq;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NetworkEditor
    {
        static internal XName DeployForm(string fontList)
        {
            return (XName)fontList;
        }
    }
}
