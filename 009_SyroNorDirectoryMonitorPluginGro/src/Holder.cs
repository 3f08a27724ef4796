/*
 * Public static fields holding a Growl connector, monitoring event, exception, transaction id and
 * icon, reachable from any code in the process.
 */
using SyroNor.Core.Plugin;
using Growl.Connector;
using Growl.CoreLibrary;
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Growl
{
    public static class Holder
    {
        public static GrowlConnector growler;
        public static MonitoringEventArgs e;
        public static Exception ex;
        public static string transactionId;
        public static Resource growler_icon;
    }
}
