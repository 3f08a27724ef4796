using System;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// Raised by a monitor when one of its plugins throws; the sender is the plugin.
    /// </summary>
    public class PluginErrorEventArgs : EventArgs
    {
        public PluginErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>What the plugin threw.</summary>
        public Exception Exception { get; private set; }
    }
}
