namespace SyroNor.Core.Monitoring
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using App.Holders;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;

    public sealed partial class FileSystemMonitor : IXmlSerializable, IDisposable
    {
#if OBFUSCATED_REPORT_CHANGE
        // The obfuscated copy of TaskCapture.RaiseMonitoringEvent (FileSystemMonitor.StartAndFilters.cs): its
        // helpers and the constant and string tables it reads are missing, so it stays out.
        private sealed partial class TaskCapture
        {
            /// <summary>
            /// Logs the change first, then processes it only if the owner still has it queued.
            /// Otherwise it logs a skipped message and does nothing more.
            /// </summary>
            internal void ReportChange()
            {
                // Picks one of three log messages from the Holder015 result and the event type.
                // The third branch logs nothing for the type tested against constant 4572.
                if (!Holder015.Invoke(ref this.Change.Capture.QueuedEvent))
                {
                    // Only this message also includes the BetaHolder value of the event.
                    if ((int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) == IntConstants.GetInt(4532))
                    {
                        string message = ResourceStringTable.GetResourceString(17101);
                        object[] values = ObjectArrayFactory.CreateObjectArray(IntConstants.GetInt(4536));
                        values[IntConstants.GetInt(4540)] = Holder132.Invoke(ref this.Change.Capture.QueuedEvent);
                        values[IntConstants.GetInt(4544)] = Registry112.Invoke(ref this.Change.EventTime);
                        values[IntConstants.GetInt(4548)] = BetaHolder.Invoke(ref this.Change.Capture.QueuedEvent);
                        values[IntConstants.GetInt(4552)] = Holder018.Invoke(ref this.Change.Capture.QueuedEvent);
                        SigmaHolder.Invoke(message, values);
                    }
                    else
                    {
                        string message = ResourceStringTable.GetResourceString(17206);
                        object[] values = ObjectArrayFactory.CreateObjectArray(IntConstants.GetInt(4556));
                        values[IntConstants.GetInt(4560)] = Holder132.Invoke(ref this.Change.Capture.QueuedEvent);
                        values[IntConstants.GetInt(4564)] = Registry112.Invoke(ref this.Change.EventTime);
                        values[IntConstants.GetInt(4568)] = Holder018.Invoke(ref this.Change.Capture.QueuedEvent);
                        SigmaHolder.Invoke(message, values);
                    }
                }
                else if ((int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) != IntConstants.GetInt(4572))
                {
                    string message = ResourceStringTable.GetResourceString(17297);
                    object[] values = ObjectArrayFactory.CreateObjectArray(IntConstants.GetInt(4576));
                    values[IntConstants.GetInt(4580)] = Holder132.Invoke(ref this.Change.Capture.QueuedEvent);
                    values[IntConstants.GetInt(4584)] = Registry112.Invoke(ref this.Change.EventTime);
                    values[IntConstants.GetInt(4588)] = Holder018.Invoke(ref this.Change.Capture.QueuedEvent);
                    SigmaHolder.Invoke(message, values);
                }

                // Dequeuing before any processing means a later report of the same queued event
                // finds it gone and only logs the skipped message.
                if (this.Change.Capture.Owner.IsQueued(this.Change.Capture.QueuedEvent))
                {
                    this.Change.Capture.Owner.Dequeue(this.Change.Capture.QueuedEvent);
                    InstanceHolder302.Call(this.MonitorArgs, SharedStateHolder51.Invoke(this.Change.Capture.Owner));
                    // Event type 4592 is reported as type 4596. Every other type is passed through
                    // unchanged.
                    CedarHolder.Call(
                        this.MonitorArgs,
                        (int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) == IntConstants.GetInt(4592)
                            ? (MonitoringEventTypes)IntConstants.GetInt(4596)
                            : Holder132.Invoke(ref this.Change.Capture.QueuedEvent));
                    Holder024.Call(
                        this.MonitorArgs,
                        !TulipHolder.Invoke(Holder018.Invoke(ref this.Change.Capture.QueuedEvent))
                            ? IvyHolder.Invoke(Holder018.Invoke(ref this.Change.Capture.QueuedEvent))
                            : string.Empty);

                    // For this type, the lookup and two extra fields use the BetaHolder value
                    // rather than the Holder018 value.
                    if ((int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) == IntConstants.GetInt(4600))
                    {
                        Provider56.Call(this.MonitorArgs, BetaHolder.Invoke(ref this.Change.Capture.QueuedEvent));
                        WillowHolder.Call(
                            this.MonitorArgs,
                            !TulipHolder.Invoke(BetaHolder.Invoke(ref this.Change.Capture.QueuedEvent))
                                ? IvyHolder.Invoke(BetaHolder.Invoke(ref this.Change.Capture.QueuedEvent))
                                : string.Empty);
                        Holder070.Call(
                            this.MonitorArgs,
                            this.Change.Capture.Owner.FindPlugin(BetaHolder.Invoke(ref this.Change.Capture.QueuedEvent), this.Change.EventTime));
                    }
                    else if ((int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) == IntConstants.GetInt(4604)
                        || (int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) == IntConstants.GetInt(4608))
                    {
                        // No plugin is set when the Holder018 path fails this check.
                        if (FileSystemMonitor.PathExists(Holder018.Invoke(ref this.Change.Capture.QueuedEvent), IntConstants.GetInt(4612) != 0))
                        {
                            // Falls back to the Holder018 value when TulipHolder reports true for
                            // the InstanceHolder262 value.
                            Holder070.Call(
                                this.MonitorArgs,
                                this.Change.Capture.Owner.FindPlugin(
                                    TulipHolder.Invoke(InstanceHolder262.Invoke(ref this.Change.Capture.QueuedEvent))
                                        ? Holder018.Invoke(ref this.Change.Capture.QueuedEvent)
                                        : InstanceHolder262.Invoke(ref this.Change.Capture.QueuedEvent),
                                    this.Change.EventTime));
                        }
                    }
                    else if ((int)Holder132.Invoke(ref this.Change.Capture.QueuedEvent) != IntConstants.GetInt(4616))
                    {
                        // Event type 4616 skips the lookup, so its event is raised without a
                        // plugin.
                        Holder070.Call(
                            this.MonitorArgs,
                            this.Change.Capture.Owner.FindPlugin(Holder018.Invoke(ref this.Change.Capture.QueuedEvent), this.Change.EventTime));

                        // The owner-based fallback runs only when the lookup found nothing and
                        // Holder008 allows it for this owner.
                        if (ElmHolder.Call(this.MonitorArgs) == null && Holder008.Invoke(this.Change.Capture.Owner))
                        {
                            if (FileSystemMonitor.IsFile(Holder018.Invoke(ref this.Change.Capture.QueuedEvent), IntConstants.GetInt(4620) != 0))
                            {
                                // Reading the file's age or owner can fail with access or IO
                                // errors. Either error leaves the plugin unset and processing goes
                                // on.
                                try
                                {
                                    TimeSpan age = EchoHolder.Invoke(
                                        this.Change.EventTime,
                                        IngotHolder.Invoke(Holder018.Invoke(ref this.Change.Capture.QueuedEvent)));
                                    // Only files younger than the seconds threshold from constant
                                    // 4624 are matched by their owner.
                                    if (SharedStateHolder104.Invoke(TotalSecondsProvider.Invoke(ref age)) < IntConstants.GetDouble(4624))
                                    {
                                        IdentityReference owner = Provider10.Call(
                                            KeystoneHolder.Invoke(Holder018.Invoke(ref this.Change.Capture.QueuedEvent)),
                                            PsiHolder.Invoke(NTAccountTypeHandle.GetTypeHandle()));
                                        if (Holder091.Invoke(owner, Identity97.Owner))
                                        {
                                            Holder070.Call(
                                                this.MonitorArgs,
                                                SharedStateHolder77.Invoke(InstanceHolder32.Call(owner), null, null, TextHolder59.Text));
                                        }
                                    }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                }
                                catch (IOException)
                                {
                                }
                            }
                        }
                    }

                    // When a plugin is set, the event is raised only if the owner allows that
                    // plugin. A disallowed plugin is logged and the event is dropped. When no
                    // plugin is set, the event is always raised.
                    if (ElmHolder.Call(this.MonitorArgs) != null)
                    {
                        if (this.Change.Capture.Owner.IsPluginAllowed(
                            InstanceHolder75.Call(ElmHolder.Call(this.MonitorArgs)),
                            Holder0A1.Call(ElmHolder.Call(this.MonitorArgs))))
                        {
                            this.Change.Capture.Owner.RaiseMonitoringEvent(this.MonitorArgs);
                            // Returning here keeps the skipped message at the end from being
                            // logged for a processed event.
                            return;
                        }

                        string message = ResourceStringTable.GetResourceString(17396);
                        object[] values = ObjectArrayFactory.CreateObjectArray(IntConstants.GetInt(4632));
                        values[IntConstants.GetInt(4636)] = Holder132.Invoke(ref this.Change.Capture.QueuedEvent);
                        values[IntConstants.GetInt(4640)] = Holder018.Invoke(ref this.Change.Capture.QueuedEvent);
                        // When TulipHolder reports true for a plugin field, resource string 678 is
                        // logged in its place.
                        values[IntConstants.GetInt(4644)] = TulipHolder.Invoke(InstanceHolder75.Call(ElmHolder.Call(this.MonitorArgs)))
                            ? ResourceStringTable.GetResourceString(678)
                            : InstanceHolder75.Call(ElmHolder.Call(this.MonitorArgs));
                        values[IntConstants.GetInt(4648)] = TulipHolder.Invoke(Holder0A1.Call(ElmHolder.Call(this.MonitorArgs)))
                            ? ResourceStringTable.GetResourceString(678)
                            : Holder0A1.Call(ElmHolder.Call(this.MonitorArgs));
                        EventRaiser.Invoke(message, values);
                        return;
                    }

                    this.Change.Capture.Owner.RaiseMonitoringEvent(this.MonitorArgs);
                    return;
                }

                string skippedMessage = ResourceStringTable.GetResourceString(17594);
                object[] skippedValues = ObjectArrayFactory.CreateObjectArray(IntConstants.GetInt(4652));
                skippedValues[IntConstants.GetInt(4656)] = Holder132.Invoke(ref this.Change.Capture.QueuedEvent);
                skippedValues[IntConstants.GetInt(4660)] = Holder018.Invoke(ref this.Change.Capture.QueuedEvent);
                EventRaiser.Invoke(skippedMessage, skippedValues);
            }
        }

#endif

        private sealed class PluginInvocationState<TPlugin> where TPlugin : IPlugin
        {
            public FileSystemMonitor Monitor;

            public Action<TPlugin> Handler;

            /// <summary>
            /// Runs once per plugin inside a parallel loop. Cancellation is checked before anything
            /// else.
            /// </summary>
            internal void InvokeHandler(TPlugin plugin, ParallelLoopState loopState)
            {
                // The token is copied to a local because it is passed by reference below.
                CancellationToken token = this.Monitor.cancellationToken;
                if (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Null plugins are skipped. Two loop-state checks also skip the handler.
                        if (plugin != null)
                        {
                            if (!loopState.IsStopped)
                            {
                                if (!loopState.ShouldExitCurrentIteration)
                                {
                                    this.Handler.Invoke(plugin);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = ResourceStringTable.GetResourceString(17778);
                        SyroNor.Core.Logging.Log.Error(ex, message, plugin != null ? plugin.PluginName : ResourceStringTable.GetResourceString(17863));
                        if (this.Monitor.PluginErrorHandler != null)
                        {
                            this.Monitor.PluginErrorHandler(plugin, new PluginErrorEventArgs(ex));
                        }
                    }
                }
                else
                {
                    // When cancelled, no handler runs for this plugin and the loop is stopped.
                    loopState.Stop();
                }
            }
        }

        private sealed partial class MonitoringEventForwarder
        {
            public FileSystemMonitor Monitor;

            public MonitoringEventArgs Args;

            public Action<IMonitoringPlugin> MonitorPluginAction;

            public Action<IMonitoringPluginSystem> SystemPluginAction;

            /// <summary>
            /// Both delegates are created on first use and reused on later calls. System plugins
            /// are started only after the call for monitor plugins returns.
            /// </summary>
            internal void NotifyPlugins()
            {
                this.Monitor.InvokePluginsInParallel<IMonitoringPlugin>(
                    this.Monitor.monitorPlugins,
                    this.MonitorPluginAction ?? (this.MonitorPluginAction = new Action<IMonitoringPlugin>(this.NotifyMonitorPlugin)));
                this.Monitor.InvokePluginsInParallel<IMonitoringPluginSystem>(
                    this.Monitor.systemPlugins,
                    this.SystemPluginAction ?? (this.SystemPluginAction = new Action<IMonitoringPluginSystem>(this.NotifyPlugin)));
            }

            internal void NotifyMonitorPlugin(IMonitoringPlugin plugin)
            {
                plugin.HandleEvent(this.Args);
            }
        }
    }
}
