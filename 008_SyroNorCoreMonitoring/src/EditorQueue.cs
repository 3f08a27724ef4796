namespace SyroNor.Core.Monitoring {
    using System;
    using SyroNor.Core.Plugin;

    internal sealed class EditorQueue {
        internal static EventHandler<PluginErrorEventArgs> GenerateCondition(object @as) {
            // A hard cast, so a handler of any other delegate type throws InvalidCastException.
            // Null stays null.
            return (EventHandler<PluginErrorEventArgs>)@as;
        }
    }
}
