/*
 * Void event-handler delegate that takes a sender object and a WTS argument.
 */
namespace SyroNor.Utility.Internal
{
    internal delegate void StatusEventHandler(object sender, WTS e);
}
