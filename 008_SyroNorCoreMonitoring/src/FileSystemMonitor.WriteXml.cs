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
    using System.Linq;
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

            writer.WriteAttributeString(XmlNames.Id, this.Id.ToString());
            if (this.Description != null)
            {
                writer.WriteAttributeString(XmlNames.Description, this.Description);
            }

            writer.WriteAttributeString(XmlNames.Path, this.PathToMonitor ?? string.Empty);
            writer.WriteAttributeString(XmlNames.UserName, this.UserName ?? string.Empty);
            writer.WriteAttributeString(XmlNames.Password, this.Password ?? string.Empty);
            writer.WriteAttributeString(XmlNames.EventTypes, this.eventTypes.ToString());
            writer.WriteAttributeString(XmlNames.TriggerInactivityForAllEvents, this.TriggerInactivityForAllEvents.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.InactivityTime, this.inactivityTime.ToString("c", CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.IncludeSubdirectories, this.IncludeSubdirectories.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.IncludeProperties, this.IncludeProperties.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.IncludeFiles, this.IncludeFiles.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.IncludeDirectories, this.IncludeDirectories.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.UseSnapshots, this.UseSnapshots.ToString(CultureInfo.InvariantCulture));
            if (this.SnapshotFile != null)
            {
                writer.WriteAttributeString(XmlNames.SnapshotFile, this.SnapshotFile);
            }

            writer.WriteAttributeString(XmlNames.SnapshotInterval, this.SnapshotInterval.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.IncludeEventUser, this.IncludeEventUser.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString(XmlNames.Disabled, this.Disabled.ToString(CultureInfo.InvariantCulture));

            foreach (var pattern in this.IncludePatterns)
            {
                writer.WriteStartElement(XmlNames.Include);
                writer.WriteAttributeString(XmlNames.Pattern, pattern);
                writer.WriteEndElement();
            }

            foreach (var pattern in this.ExcludePatterns)
            {
                writer.WriteStartElement(XmlNames.Exclude);
                writer.WriteAttributeString(XmlNames.Pattern, pattern);
                writer.WriteEndElement();
            }

            var written = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var monitorPlugin in this.monitorPlugins ?? Enumerable.Empty<IMonitoringPlugin>())
            {
                IDictionary<string, object> settings = null;
                if (this.pluginSettings.Count > 0
                    && this.pluginSettings.ContainsKey(monitorPlugin.PluginName))
                {
                    settings = this.pluginSettings[monitorPlugin.PluginName];
                }
                else
                {
                    settings = monitorPlugin.GetSettings();
                }

                WritePluginSettings(writer, monitorPlugin.PluginName, settings);
                written.Add(monitorPlugin.PluginName);
            }

            // Sections read from the file whose plugin is not composed here are kept as they are.
            foreach (var section in this.pluginSettings.Where(p => !written.Contains(p.Key)))
            {
                WritePluginSettings(writer, section.Key, section.Value);
            }
        }

        private void WritePluginSettings(XmlWriter writer, string pluginName, IDictionary<string, object> settings)
        {
            writer.WriteStartElement(XmlConvert.EncodeLocalName(pluginName), string.Empty);

            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    writer.WriteAttributeString(XmlConvert.EncodeLocalName(setting.Key), setting.Value.ToSerializedString());
                }

                if (settings.Count == 0)
                {
                    var message = this.Description + " ({0}) will not be monitored because a value has not been supplied for at least one required setting.";

                    Log.Warn(message, pluginName);
                }
            }

            writer.WriteEndElement();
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
