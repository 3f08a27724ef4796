using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// Comparision class for comparing configuration files.
    /// </summary>
    internal sealed class DeviceTable : System.Collections.Generic.IEqualityComparer<string>
    {
        /// <summary>
        /// Two strings count as equal when their XML roots match by local name and by attributes.
        /// The outcome of each case is a stored flag, not a literal.
        /// </summary>
        public bool Equals(string xml1, string xml2)
        {
            return AreEquivalent(xml1, xml2);
        }

        public int GetHashCode(string xml1)
        {
            // Every string, null included, gets the same fixed value from the number table,
            // so strings that compare equal always hash alike.
            return LineToken.FindConfig(1004);
        }

        /// <summary>
        /// Determines whether the specified XML file are equal.
        /// </summary>
        /// <param name="xml1">The first file.</param>
        /// <param name="xml2">The second file.</param>
        /// <returns>
        ///   <c>true</c> if the specified XML file are equal; otherwise, <c>false</c>.
        /// </returns>
        private static bool AreEquivalent(string xml1, string xml2)
        {
            XDocument document1 = DeviceScope.names;
            XDocument document2 = DeviceScope.names;
            // A null or empty input on either side skips parsing and returns a stored outcome.
            if (string.IsNullOrEmpty(xml1) || string.IsNullOrEmpty(xml2))
            {
                Log.Trace(GetEmptyFileMessage);
                return LineToken.FindConfig(1008) != 0;
            }

            try
            {
                document1 = XDocument.Parse(xml1);
                document2 = XDocument.Parse(xml2);
            }
            catch (XmlException ex)
            {
                // A parse failure in either document is logged and returns a stored outcome
                // instead of throwing.
                Log.Trace(() => PageSettings.FindConfig(ServerService.FindConfig(12392), ex.Message));
                return LineToken.FindConfig(1012) != 0;
            }
            
            // verify they have the same root
            if (document1 == null || document2 == null || DeploymentSet.FindConfig(document1.Root.Name.LocalName, document2.Root.Name.LocalName) == false )
            {
                return LineToken.FindConfig(1028) != 0;
            }
            
            // The message is passed as a lambda, so the documents are formatted only if the trace
            // log builds the message.
            Log.Trace(() =>
            {
                object[] arguments = ConfigEditor.FindConfig(LineToken.FindConfig(1032));
                arguments[LineToken.FindConfig(1036)] = Environment.NewLine;
                arguments[LineToken.FindConfig(1040)] = document1.ToString((SaveOptions)LineToken.FindConfig(1044));
                arguments[LineToken.FindConfig(1048)] = document2.ToString((SaveOptions)LineToken.FindConfig(1052));
                return string.Format(CultureInfo.InvariantCulture, ServerService.FindConfig(12287), arguments);
            });

            // verify they have the same root attributes
            if (document1.Root.Attributes().Count() != document2.Root.Attributes().Count())
            {
                return LineToken.FindConfig(1016) != 0;
            }
            foreach (XAttribute attribute1 in document1.Root.Attributes())
            {
                XAttribute attribute2 = document2.Root.Attribute(attribute1.Name);
                if (attribute2 == null)
                {
                    Log.Trace(() => PageEditor.FindConfig(ServerService.FindConfig(12429), attribute1.Name, ServerService.FindConfig(12474)));
                    return LineToken.FindConfig(1016) != 0;
                }
                // This branch returns on the first attribute pair for which the comparer returns
                // true. Every remaining pair is not examined.
                if (ReferenceLayout.FindConfig(attribute1.Value, attribute2.Value))
                {
                    Log.Trace(() =>
                    {
                        object[] parts = ConfigEditor.FindConfig(LineToken.FindConfig(1056));
                        parts[LineToken.FindConfig(1060)] = ServerService.FindConfig(12529);
                        parts[LineToken.FindConfig(1064)] = attribute1.Name;
                        parts[LineToken.FindConfig(1068)] = ServerService.FindConfig(12554);
                        parts[LineToken.FindConfig(1072)] = attribute1.Value;
                        parts[LineToken.FindConfig(1076)] = ServerService.FindConfig(12559);
                        parts[LineToken.FindConfig(1080)] = attribute2.Name;
                        parts[LineToken.FindConfig(1084)] = ServerService.FindConfig(12554);
                        parts[LineToken.FindConfig(1088)] = attribute2.Value;
                        return string.Concat(parts);
                    });
                    return LineToken.FindConfig(1020) != 0;
                }
            }
            Log.Trace(GetEqualMessage);
            return LineToken.FindConfig(1024) != 0;
        }

        /// <summary>
        /// Gets the message logged when either file is empty.
        /// </summary>
        /// <returns>The message text.</returns>
        private static string GetEmptyFileMessage()
        {
            return ServerService.FindConfig(12177);
        }

        /// <summary>
        /// Gets the message logged when the files match.
        /// </summary>
        /// <returns>The message text.</returns>
        private static string GetEqualMessage()
        {
            return ServerService.FindConfig(12264);
        }
    }
}
