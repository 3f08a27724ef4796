using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace SyroNor.Utility
{
    /// <summary>
    /// Compares XML texts by content: layout between the elements does not count. Text that is
    /// not XML is compared as it is.
    /// </summary>
    public class XmlComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(Normalize(x), Normalize(y), StringComparison.Ordinal);
        }

        public int GetHashCode(string obj)
        {
            string normalized = Normalize(obj);
            return normalized == null ? 0 : normalized.GetHashCode();
        }

        private static string Normalize(string xml)
        {
            if (xml == null)
                return null;
            try
            {
                return XElement.Parse(xml).ToString(SaveOptions.DisableFormatting);
            }
            catch (XmlException)
            {
                return xml;
            }
        }
    }
}
