/*
 * Keeps one static MonitorHandler reference reachable from any code in the assembly.
 */
namespace App.Holders
{
    internal sealed class HandlerHolder
    {
        internal static MonitorHandler Handler;
    }
}
