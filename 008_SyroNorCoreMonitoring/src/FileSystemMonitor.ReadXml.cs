/*
 * Loads a file-system monitor's configuration from XML as part of its IXmlSerializable support.
 * ReadXml copies the monitor element's attributes into properties: most optional ones overwrite
 * the current value only when they parse, while Description, SnapshotFile, UserName and Password
 * are always assigned. It then walks the child elements, adding normalized include and exclude
 * patterns to their lists and storing one settings dictionary per plugin in pluginSettings.
 * NormalizeFilterPattern is applied to every pattern before it is stored.
 */
#region

using SyroNor.Core.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Timers;
using System.IO;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Linq;
using System.Security.Permissions;
using SyroNor.Core.Plugin;

#endregion

namespace SyroNor.Core.Monitoring
{
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        /// <summary>
        /// Reads the monitor written by <see cref="WriteXml"/>: the configuration from the
        /// element's attributes, then its Include and Exclude patterns and one child element per
        /// plugin whose attributes are that plugin's settings. The reader ends after the element,
        /// so the next monitor of a list is read next.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not really that complex...")]
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // A null reader leaves the monitor as it is instead of throwing.
            if (reader == null)
            {
                return;
            }

            // Skips whitespace, comments and the declaration so the attribute reads below see the
            // monitor element itself.
            reader.MoveToContent();

            Guid id;
            if (Guid.TryParse(reader[XmlNames.Id], out id))
            {
                // An all-empty Guid keeps the fresh one from the constructor, so that every monitor
                // ends up with a distinct id.
                if (id != Guid.Empty)
                {
                    Id = id;
                }
            }

            // A missing attribute gives null here and for SnapshotFile, while UserName and
            // Password fall back to an empty string.
            Description = reader[XmlNames.Description];
            if (!string.IsNullOrEmpty(reader[XmlNames.Path]))
            {
                // Trailing separators are trimmed, so on Windows "C:\data\" is stored as "C:\data"
                // before the local path is resolved from it.
                PathToMonitor = reader[XmlNames.Path].TrimEnd(new[] { Path.DirectorySeparatorChar });
                UserDefinedPath = PathToMonitor;
                LocalPath = ResolveLocalPath(UserDefinedPath);
            }

            UserName = reader[XmlNames.UserName] ?? string.Empty;
            Password = reader[XmlNames.Password] ?? string.Empty;
            SnapshotFile = reader[XmlNames.SnapshotFile];

            bool flag;
            // bool.TryParse accepts only "true" or "false", in any letter case; any other value
            // keeps the current setting, and the same holds for every flag below.
            if (bool.TryParse(reader[XmlNames.TriggerInactivityForAllEvents], out flag))
            {
                TriggerInactivityForAllEvents = flag;
            }

            MonitoringEventTypes types;
            // Enum.TryParse also accepts a number or comma-separated names, which are combined by
            // bitwise OR.
            if (Enum.TryParse(reader[XmlNames.EventTypes], out types))
            {
                EventTypes = types;
            }

            TimeSpan inactivity;
            // Invariant culture makes "00:05:00" read as five minutes whatever the machine's
            // culture.
            if (TimeSpan.TryParse(reader[XmlNames.InactivityTime], CultureInfo.InvariantCulture, out inactivity))
            {
                InactivityTime = inactivity;
            }

            double interval;
            // Zero, negative or unparsable values keep the current interval, so "0" changes
            // nothing while "1.5" sets 1.5.
            if (double.TryParse(reader[XmlNames.SnapshotInterval], NumberStyles.Float, CultureInfo.InvariantCulture, out interval) && interval > 0)
            {
                SnapshotInterval = interval;
            }

            if (bool.TryParse(reader[XmlNames.IncludeSubdirectories], out flag))
            {
                IncludeSubdirectories = flag;
            }

            if (bool.TryParse(reader[XmlNames.IncludeProperties], out flag))
            {
                IncludeProperties = flag;
            }

            if (bool.TryParse(reader[XmlNames.IncludeFiles], out flag))
            {
                IncludeFiles = flag;
            }

            if (bool.TryParse(reader[XmlNames.IncludeDirectories], out flag))
            {
                IncludeDirectories = flag;
            }

            if (bool.TryParse(reader[XmlNames.UseSnapshots], out flag))
            {
                UseSnapshots = flag;
            }

            if (bool.TryParse(reader[XmlNames.IncludeEventUser], out flag))
            {
                IncludeEventUser = flag;
            }

            if (bool.TryParse(reader[XmlNames.Disabled], out flag))
            {
                Disabled = flag;
            }

            // IsEmptyElement has to be read before ReadStartElement moves past the tag; a
            // self-closing element has no end tag for ReadEndElement to consume.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }

            // The loop stops at the first node that is not an element, normally the monitor's end
            // tag.
            while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                switch (reader.LocalName)
                {
                    case XmlNames.Include:
                        if (!string.IsNullOrEmpty(reader[XmlNames.Pattern]))
                        {
                            // Patterns are appended to whatever the lists already hold, so reading
                            // into the same monitor twice adds them again.
                            this.IncludePatterns.Add(NormalizeFilterPattern(reader[XmlNames.Pattern]));
                        }

                        break;
                    case XmlNames.Exclude:
                        if (!string.IsNullOrEmpty(reader[XmlNames.Pattern]))
                        {
                            this.ExcludePatterns.Add(NormalizeFilterPattern(reader[XmlNames.Pattern]));
                        }

                        break;
                    default:
                        // Any other element is a plugin settings section, keyed by the plugin name,
                        // with setting names compared case-insensitively.
                        var settings = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
                        // DecodeName reverses XmlConvert.EncodeName escaping, turning "_x0020_"
                        // back into a space; a repeated plugin element replaces the earlier
                        // dictionary.
                        pluginSettings[System.Xml.XmlConvert.DecodeName(reader.LocalName)] = settings;
                        var count = reader.AttributeCount;
                        if (count == 0)
                        {
                            // The empty dictionary stays registered, so the plugin is still listed
                            // with no settings.
                            Log.Warn("The monitor of {0} holds no settings for plugin {1}.", PathToMonitor, reader.LocalName);
                        }

                        for (var i = 0; i < count; i = i + 1)
                        {
                            reader.MoveToAttribute(i);
                            // Values are kept as strings, and a repeated decoded name keeps the
                            // last value.
                            settings[System.Xml.XmlConvert.DecodeName(reader.LocalName)] = reader.Value;
                        }

                        // Returns from the last attribute to the element, so Skip consumes the
                        // whole element.
                        reader.MoveToElement();
                        break;
                }

                // Runs for every kind of child, so any nested content inside Include, Exclude or
                // plugin elements is passed over.
                reader.Skip();
            }

            reader.ReadEndElement();
        }

        private static string NormalizeFilterPattern(string pattern)
        {
            // Empty patterns, patterns already starting with either prefix, and patterns
            // containing a directory separator are returned unchanged; any other pattern, such as
            // "*.log" on Windows, becomes WildcardPrefix + "\" + "*.log".
            if (!string.IsNullOrEmpty(pattern)
                && !pattern.StartsWith(XmlNames.WildcardPrefix, StringComparison.Ordinal)
                && !pattern.Contains(Path.DirectorySeparatorChar)
                && !pattern.StartsWith(XmlNames.RelativePrefix, StringComparison.Ordinal))
            {
                pattern = string.Concat(XmlNames.WildcardPrefix, Path.DirectorySeparatorChar.ToString(), pattern);
            }

            return pattern;
        }
    }
}
