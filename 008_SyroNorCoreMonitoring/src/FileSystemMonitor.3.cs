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
        /// Reads the root element's attributes first, then walks every child element. The enabled
        /// flag and settling period are held in locals and only applied once the whole document has
        /// been read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not really that complex...")]
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null)
            {
                return;
            }

            // Defaults are used when no Options or EventType element is present: the monitor is
            // enabled and the settling period is zero.
            bool isEnabled = true;
            var eventSettlingPeriod = TimeSpan.Zero;

            if (reader[LoggingConfig.Identifier] != null)
            {
                MonitorId = new Guid(reader[LoggingConfig.Identifier]);
                // An all-empty Guid is replaced with a fresh one so that every monitor ends up
                // with a distinct id.
                if (MonitorId == Guid.Empty)
                {
                    MonitorId = Guid.NewGuid();
                }
            }

            if (reader[LoggingConfig.Directory] != null)
            {
                Directory = Path.GetFullPath(reader[LoggingConfig.Directory].Trim(new[] { Path.DirectorySeparatorChar }));
                SearchPattern = Path.GetFullPath(reader[LoggingConfig.SearchPattern].Trim(new[] { Path.DirectorySeparatorChar }));
            }
            else
            {
                // Without a Directory attribute, SearchPattern holds the whole path. Its last
                // segment becomes the pattern, so a value ending in "\*.txt" gives a SearchPattern
                // of "*.txt".
                Directory = Path.GetFullPath(reader[LoggingConfig.SearchPattern].Trim(new[] { Path.DirectorySeparatorChar }));
                SearchPattern = Path.GetFileName(Directory);
            }

            this.Plugin = reader[LoggingConfig.Plugin] ?? string.Empty;
            c467d4a8e9d47b31afc876f99eddb3848 = string.Empty;
            // Default is kept when the attribute is absent, which keeps "not specified" distinct
            // from an explicit false.
            this.IncludeSubDirectories = IncludeSubdirectoriesType.Default;
            if (reader[LoggingConfig.SearchSubFolders] != null)
            {
                this.IncludeSubDirectories = (Convert.ToBoolean(reader[LoggingConfig.SearchSubFolders], CultureInfo.InvariantCulture) ? IncludeSubdirectoriesType.Include : IncludeSubdirectoriesType.Exclude);
            }

            if (reader[LoggingConfig.HashAlgorithm] != null)
            {
                this.HashAlgorithmName = reader[LoggingConfig.HashAlgorithm];
                // A name that is not supported is stored as empty rather than kept.
                if (!IsSupportedHashAlgorithm(this.HashAlgorithmName))
                {
                    this.HashAlgorithmName = string.Empty;
                }
            }

            while (reader.Read())
            {
                // Only element nodes carry settings, and their attributes are read through the
                // indexer on the current element.
                if (reader.NodeType != System.Xml.XmlNodeType.Element)
                {
                    continue;
                }

                switch (reader.Name)
                {
                    case LoggingConfig.Options:
                        // Convert.ToBoolean returns false for a null string, so a missing Notify,
                        // Queue or Enabled attribute means false.
                        this.NotifyEnabled = Convert.ToBoolean(reader[LoggingConfig.Notify], CultureInfo.InvariantCulture);
                        this.QueueEvents = Convert.ToBoolean(reader[LoggingConfig.Queue], CultureInfo.InvariantCulture);
                        if (reader[LoggingConfig.LogToFile] != null)
                        {
                            this.LogToFile = Convert.ToBoolean(reader[LoggingConfig.LogToFile], CultureInfo.InvariantCulture);
                        }
                        if (reader[LoggingConfig.LogToEventLog] != null)
                        {
                            this.LogToEventLog = Convert.ToBoolean(reader[LoggingConfig.LogToEventLog], CultureInfo.InvariantCulture);
                        }
                        // At least one log target always stays on. If both are off after reading,
                        // both are switched back on.
                        if (!this.LogToFile && !this.LogToEventLog)
                        {
                            this.LogToFile = true;
                            this.LogToEventLog = true;
                        }

                        isEnabled = Convert.ToBoolean(reader[LoggingConfig.Enabled], CultureInfo.InvariantCulture);
                        if (reader[LoggingConfig.VerifyAccess] != null)
                        {
                            this.VerifyAccess = Convert.ToBoolean(reader[LoggingConfig.VerifyAccess], CultureInfo.InvariantCulture);
                        }
                        if (reader[LoggingConfig.RetryCount] != null)
                        {
                            this.RetryCount = Convert.ToInt32(reader[LoggingConfig.RetryCount], CultureInfo.InvariantCulture);
                        }
                        break;
                    case LoggingConfig.EventType:
                        // This is reset first so that values from an earlier EventType element do
                        // not carry over.
                        eventTypes = MonitoringEventTypes.None;
                        if (Convert.ToBoolean(reader[LoggingConfig.Changed], CultureInfo.InvariantCulture))
                        {
                            eventTypes |= MonitoringEventTypes.Changed;
                        }
                        if (Convert.ToBoolean(reader[LoggingConfig.Created], CultureInfo.InvariantCulture))
                        {
                            eventTypes |= MonitoringEventTypes.Created;
                        }
                        if (Convert.ToBoolean(reader[LoggingConfig.Deleted], CultureInfo.InvariantCulture))
                        {
                            eventTypes |= MonitoringEventTypes.Deleted;
                        }
                        if (Convert.ToBoolean(reader[LoggingConfig.Renamed], CultureInfo.InvariantCulture))
                        {
                            eventTypes |= MonitoringEventTypes.Renamed;
                        }

                        if (reader[LoggingConfig.Directories] != null)
                        {
                            if (Convert.ToBoolean(reader[LoggingConfig.Directories], CultureInfo.InvariantCulture))
                            {
                                eventTypes |= MonitoringEventTypes.Directories;
                            }
                        }
                        if (reader[LoggingConfig.Attributes] != null)
                        {
                            AttributeFilter = Convert.ToBoolean(reader[LoggingConfig.Attributes], CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            EventTypes = eventTypes;
                        }

                        if (reader[LoggingConfig.SettlingPeriod] != null)
                        {
                            // The value is in milliseconds, so "1500" gives 1.5 seconds. Invariant
                            // culture makes "1.5" mean 1.5 ms under any locale.
                            eventSettlingPeriod = TimeSpan.FromMilliseconds(Convert.ToDouble(reader[LoggingConfig.SettlingPeriod], CultureInfo.InvariantCulture));
                        }
                        break;
                    // This is only a container. Its Include and Exclude children are handled by
                    // their own cases as the read continues.
                    case LoggingConfig.Filters:
                        break;
                    case LoggingConfig.Include:
                        this.IncludeFilters.Add(NormalizeFilterPattern(reader[LoggingConfig.Pattern]));
                        break;
                    case LoggingConfig.Exclude:
                        this.ExcludeFilters.Add(NormalizeFilterPattern(reader[LoggingConfig.Pattern]));
                        break;
                    case LoggingConfig.Setting:
                        // The value is stored with SettingPrefix in front of it.
                        AddSetting(reader[LoggingConfig.SettingName], string.Concat(LoggingConfig.SettingPrefix, reader[LoggingConfig.SettingValue]));
                        break;
                    default:
                        // Any element name not listed above is taken as a plugin settings section,
                        // keyed by the element name, with setting names compared
                        // case-insensitively.
                        var settings = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
                        var pluginResult = pluginSettings.TryAdd(reader.Name, settings);
                        var count = reader.AttributeCount;
                        if (count == 0)
                        {
                            Log.Error(LoggingHelper.Build(this.ToString(), "FileSystemMonitor.PluginSetting.Length.Invalid"), reader.Name);
                        }
                        for (var i = 1; i < count; i = i + 2)
                        {
                            reader.MoveToAttribute(i);
                            settings.Add(reader.Name, reader.Value);
                        }
                        break;
                }
            }

            // Applied after the loop so that the values seen last in Options and EventType are the
            // ones that take effect.
            UpdateFullDirectory = eventSettlingPeriod;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Turns a bare file name into a pattern that matches in any folder by putting
        /// WildcardPrefix and a separator in front of it. Null or empty patterns are returned
        /// unchanged. So are patterns that already start with WildcardPrefix or RelativePrefix, or
        /// that contain a directory separator.
        /// </summary>
        private static string NormalizeFilterPattern(string pattern)
        {
            if (!string.IsNullOrEmpty(pattern)
                && !pattern.StartsWith(LoggingConfig.WildcardPrefix, StringComparison.Ordinal)
                && !pattern.Contains(Path.DirectorySeparatorChar)
                && !pattern.StartsWith(LoggingConfig.RelativePrefix, StringComparison.Ordinal))
            {
                pattern = string.Concat(LoggingConfig.WildcardPrefix, Path.DirectorySeparatorChar.ToString(), pattern);
            }

            return pattern;
        }
    }
}
