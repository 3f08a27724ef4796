namespace SyroNor.Core.Monitoring
{
#region Using Directives

#if (TESTING != true)
    using SyroNor.Core.Logging;

#endif
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Utility;

#endregion

    /// <summary>
    ///     File system monitor.
    /// </summary>
    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
        /// <summary>
        ///     Writes the XML.
        /// </summary>
        /// <param name="writer">
        ///     The writer.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                return;
            }

            writer.WriteAttributeString("MonitorId", this.MonitorId.ToString());
            writer.WriteAttributeString("Description", this.Description);
            writer.WriteAttributeString("Path", this.Path);
            writer.WriteAttributeString("DateFormat", this.DateFormat ?? string.Empty);
            writer.WriteAttributeString("MonitoringEnabled", this.MonitoringEnabled.ToString(CultureInfo.InvariantCulture));

            if (!string.IsNullOrWhiteSpace(this.MinimumDirectoryAge))
            {
                writer.WriteAttributeString("MinimumDirectoryAge", this.MinimumDirectoryAge);
            }

            writer.WriteStartElement("Changes");
            writer.WriteAttributeString("IncludeSubDirectories", this.IncludeSubDirectories.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnSizeChanged", this.OnSizeChanged.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnLastAccessTimeChanged", this.OnLastAccessTimeChanged.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnLastWriteTimeChanged", this.OnLastWriteTimeChanged.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnCreationTimeChanged", this.OnCreationTimeChanged.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnAttributesChanged", this.OnAttributesChanged.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SizeChangeThreshold", this.SizeChangeThreshold.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            writer.WriteStartElement("Events");
            writer.WriteAttributeString("OnFileCreated", this.EventTypes.HasFlag(MonitoringEventTypes.FileCreated).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnDirectoryCreated", this.EventTypes.HasFlag(MonitoringEventTypes.DirectoryCreated).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnFileDeleted", this.EventTypes.HasFlag(MonitoringEventTypes.FileDeleted).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnDirectoryDeleted", this.EventTypes.HasFlag(MonitoringEventTypes.DirectoryDeleted).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OnRenamed", this.EventTypes.HasFlag(MonitoringEventTypes.Renamed).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ProcessEventsTimeSpan", this.ProcessEventsTimeSpan.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EnableLogging", this.EnableLogging.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            writer.WriteStartElement("TimeoutFilters");

            foreach (var filter in this.CreationTimeoutFilter)
            {
                writer.WriteStartElement("CreationTimeoutFilter");
                writer.WriteAttributeString("Value", filter);
                writer.WriteEndElement();
            }

            foreach (var filter in this.ChangeTimeoutFilter)
            {
                writer.WriteStartElement("ChangeTimeoutFilter");
                writer.WriteAttributeString("Value", filter);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            writer.WriteStartElement("Filters");

            if (!string.IsNullOrEmpty(this.EqualsFilter))
            {
                writer.WriteAttributeString("EqualsFilter", this.EqualsFilter);
            }

            if (!string.IsNullOrEmpty(this.NotEqualsFilter))
            {
                writer.WriteAttributeString("NotEqualsFilter", this.NotEqualsFilter);
            }

            writer.WriteEndElement();

            if (this.monitorPlugins == null)
            {
                return;
            }

            foreach (var monitorPlugin in this.monitorPlugins)
            {
                writer.WriteStartElement(monitorPlugin.Name, string.Empty);

                IDictionary<string, object> settings = null;
                if (this.pluginSettings.Count > 0
                    && this.pluginSettings.ContainsKey(monitorPlugin.Name))
                {
                    settings = this.pluginSettings[monitorPlugin.Name];
                }
                else
                {
                    settings = monitorPlugin.Settings;
                }

                if (settings != null)
                {
                    foreach (var setting in settings)
                    {
                        writer.WriteAttributeString(setting.Key, setting.Value.ToSerializedString());
                    }

                    if (settings.Count == 0)
                    {
                        var message = this.Description + " ({0}) will not be monitored because a value has not been supplied for at least one required setting.";

                        EventLog.Warning(message, monitorPlugin.Name);
                    }
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        ///     Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
