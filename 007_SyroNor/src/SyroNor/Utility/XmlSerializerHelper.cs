using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SyroNor.Utility
{
    /// <summary>
    /// Reads and writes the settings files.
    /// </summary>
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// Reads a list written by <see cref="ToXml{T}"/>.
        /// </summary>
        /// <returns>The items, or null when the text is empty or not such a list.</returns>
        public static IEnumerable<T> FromXml<T>(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the list as XML whose declaration names UTF-8, the encoding the settings files are written in.
        /// </summary>
        public static string ToXml<T>(List<T> items)
        {
            using (StringWriter writer = new Utf8StringWriter())
            {
                new XmlSerializer(typeof(List<T>)).Serialize(writer, items);
                return writer.ToString();
            }
        }

        /// <summary>
        /// A StringWriter that reports UTF-8, so the XML declaration written to it names UTF-8.
        /// </summary>
        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        /// <summary>
        /// Reads the settings of one plugin: the attributes of the first element named after the
        /// plugin (the element itself or one inside it). The values are strings; GetSetting
        /// converts them.
        /// </summary>
        /// <returns>The settings; empty when the text holds none for the plugin.</returns>
        public static IDictionary<string, object> SettingsFromXml(string pluginName, string xml)
        {
            Dictionary<string, object> settings = new Dictionary<string, object>();
            if (string.IsNullOrWhiteSpace(xml) || string.IsNullOrEmpty(pluginName))
                return settings;

            XElement root;
            try
            {
                root = XElement.Parse(xml);
            }
            catch (XmlException)
            {
                return settings;
            }

            XElement element = root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == pluginName);
            if (element != null)
            {
                foreach (XAttribute attribute in element.Attributes())
                {
                    if (!attribute.IsNamespaceDeclaration)
                        settings[attribute.Name.LocalName] = attribute.Value;
                }
            }

            return settings;
        }
    }
}
