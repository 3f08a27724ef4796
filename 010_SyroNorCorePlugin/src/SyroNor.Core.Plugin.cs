/*
 * Defines the contracts and a manager for monitoring events, in which plugins are connected to
 * shared listener collections. AddPlugin stores a plugin as both a logger and a plugin. It then
 * hands the plugin FormListeners to fill and InternalListeners to attach to. RegisterLog writes a
 * message into a LogEntry listener from InternalListeners and fires it. Dispose releases the
 * plugins and empties every list. MonitoringEventArgs carries the event data and exposes it to
 * XPath by serializing itself to XML in memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using SyroNor.Core.Plugin.Collection;
using System.Reflection.Emit;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml;
using SyroNor.Core.Plugin.Properties;
using SyroNor.Core.Plugin.Event;
using Alphaleonis.Win32.Filesystem;
using SyroNor.Core.Plugin.Command;
using SyroNor.Core.Plugin.Command.IO;
using SyroNor.Core.Plugin.Base;

namespace SyroNor.Core.Plugin
{
    public interface IMonitoringEventsData
    {
        DateTime DateAndTime { get; set; }
        MonitoringEventTypes EventType { get; set; }
        Exception Exception { get; set; }        
    }

    public interface IMonitoringEventsLogger
    {
        IMonitoringEventsData CreateEventDataObject();
        void WriteEvent(IMonitoringEventsData Data);
    }

    public class MonitoringManager : IDisposable
    {
        /// <summary>
        /// Holds both plugins and plain loggers, so a plugin added through AddPlugin appears here
        /// and in _Plugins.
        /// </summary>
        private List<IMonitoringEvents> _Loggers;
        
        // Plugins used to intercept forms and raise eventargs for internal objects
        private List<IMonitoringEvents> _Plugins;

        // Monitoring event objects used to broadcast local form events
        internal Collection<MonitoringEvents> InternalListeners;
        internal List<MonitoringEvents> FormListeners;
        
        public MonitoringManager()
        {
            _Loggers = new List<IMonitoringEvents>();
            _Plugins = new List<IMonitoringEvents>();
            FormListeners = new List<MonitoringEvents>();
            InternalListeners = new Collection<MonitoringEvents>();
        }
        
        public void AddPlugin(IMonitoringEvents plugin)
        {
            // Every plugin receives the same two collection instances, so all plugins work against
            // shared listener lists.
            _Loggers.Add(plugin);
            _Plugins.Add(plugin);
            plugin.CreateEvents(FormListeners);
            plugin.AssignListeners(InternalListeners);            
        }

        /// <summary>
        /// Only asks each form listener to drop its listeners for this form; the plugins themselves
        /// stay registered.
        /// </summary>
        public void ReleasePlugins(Form form)
        {
            foreach(MonitoringEvents l in FormListeners)
                l.ReleaseAllListeners(form);
        }
        
        /// <summary>
        /// A logger added here is not in _Plugins, so Dispose never calls Release on it.
        /// </summary>
        public void AddLogger(IMonitoringEvents logger)
        {
            _Loggers.Add(logger);            
        }

        // Invokes listeners
        public void RegisterLog(string Message)
        {
            foreach(MonitoringEvents l in InternalListeners)
            {
                // The return below means only the first LogEntry listener is filled and invoked.
                // Any later ones are skipped, and if none exists the message is silently dropped.
                if (l.EventType == MonitoringEventTypes.LogEntry)
                {
                    // The listener is changed in place, so it keeps the last logged time and
                    // message after the call.
                    l.DateAndTime = DateTime.Now;
                    l.Message = Message;
                    l.Invoke();
                    return;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Release runs before the lists are cleared, while FormListeners and InternalListeners
            // still hold their entries.
            foreach(IMonitoringEvents plugin in _Plugins)
                plugin.Release();

            _Loggers.Clear();
            _Plugins.Clear();
            InternalListeners.Clear();
            FormListeners.Clear();
        }

        #endregion
    }
    
    #region Monitoring eventargs and delegates

    /// <summary>
    /// XML structure is important, do not change
    /// </summary>
    public enum MonitoringEventTypes
    {
        /// <summary>
        /// XmlSerializer writes enum member names as text, so renaming a member changes the
        /// serialized XML.
        /// </summary>
        DocumentAddSuccess,
        DocumentDeleteSuccess,
        DocumentEdit,        
        DocumentGetSuccess,
        ExceptionOccurred,
        Login,
        LoginSuccess,
        LogEntry,
        ActionAddSuccess,
        ActionDeleteSuccess
    }

    public class MonitoringEventArgs : EventArgs, IMonitoringEventsData, IXPathNavigable
    {
        public DateTime DateAndTime { get; set; }
        public MonitoringEventTypes EventType { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Excluded from serialization, so the navigator from CreateNavigator never contains
        /// exception data.
        /// </summary>
        [XmlIgnore]
        public Exception Exception { get; set; }

        #region IXPathNavigable Members
        
        public XPathNavigator CreateNavigator()
        {
            using (MemoryStream ms = new MemoryStream())
            {                
                XmlSerializer serializer = new XmlSerializer(typeof(MonitoringEventArgs));
                serializer.Serialize(ms, this);
                // Rewinds the stream so the reader starts at the serialized root instead of at the
                // end of the written data.
                ms.Seek(0, SeekOrigin.Begin);


                XmlReaderSettings settings = new XmlReaderSettings()
                {
                    CloseInput = false,
                    IgnoreComments = true,
                    IgnoreWhitespace = true,
                    IgnoreProcessingInstructions = true                    
                };
                
                XmlReader r = XmlReader.Create(ms, settings);   
                // XPathDocument loads the whole stream while it is constructed, so the navigator
                // stays usable after the using block disposes the stream.
                XPathDocument doc = new XPathDocument(r);                
                return doc.CreateNavigator();    
            }
        }

        #endregion

        /// <summary>
        /// Chooses by priority: if both Exception and Message are set, the exception's message
        /// wins; if neither is set, the result is "N/A".
        /// </summary>
        public override string ToString()
        {
            if (this.Exception != null)
                return this.Exception.Message;
        
            else if (this.Message != null)
                return this.Message;
            
            return "N/A";
        }
    }
    #endregion    
}
