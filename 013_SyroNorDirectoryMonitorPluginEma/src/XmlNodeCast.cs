/*
 * Casts an object to XmlNode, throwing InvalidCastException for other types and passing null
 * through.
 */
using System.Xml;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class XmlNodeCast {
        internal static XmlNode Cast(object value) {
            return (XmlNode)value;
        }
    }
}
