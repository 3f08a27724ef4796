using System.Xml;

namespace SyroNor.Utility.Xml
{
    /// <summary>
    /// Helpers for System.Xml documents.
    /// </summary>
    public static class XmlUtility
    {
        /// <summary>
        /// The first child element of parent with the given name, or null.
        /// </summary>
        public static XmlNode Node(XmlNode parent, string name)
        {
            if (parent == null)
                return null;
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                    return child;
            }
            return null;
        }
    }
}
